using System;
using System.IO;
using Microsoft.Data.Sqlite;

namespace DuplicateFileDeleter.Helper
{
    /// <summary>
    /// Settings kept as key/value pairs in a SQLite file (table Config); values go in as SQL parameters.
    /// </summary>
    public static class SQLiteConfigHelper
    {
        /// <summary>
        /// The SQLite file: Config.db in the program's folder under the user's local application data.
        /// </summary>
        public static string DataBasePath { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ConfigHelperEx.AppName, "Config.db");

        /// <summary>
        /// The value saved under the key; null when none is.
        /// </summary>
        public static string GetValue(string key)
        {
            using (var connection = Open())
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT Value FROM Config WHERE Key = $key";
                command.Parameters.AddWithValue("$key", key);
                return command.ExecuteScalar() as string;
            }
        }

        /// <summary>
        /// Saves the value under the key, replacing the one saved before.
        /// </summary>
        public static void SetValue(string key, string value)
        {
            using (var connection = Open())
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "INSERT OR REPLACE INTO Config (Key, Value) VALUES ($key, $value)";
                command.Parameters.AddWithValue("$key", key);
                command.Parameters.AddWithValue("$value", (object)value ?? DBNull.Value);
                command.ExecuteNonQuery();
            }
        }

        private static SqliteConnection Open()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(DataBasePath));
            var connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = DataBasePath }.ToString());
            connection.Open();
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "CREATE TABLE IF NOT EXISTS Config (Key TEXT PRIMARY KEY, Value TEXT)";
                command.ExecuteNonQuery();
            }
            return connection;
        }
    }
}
