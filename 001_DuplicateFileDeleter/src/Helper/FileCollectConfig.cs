/*
 * Keeps CollectConfig.json, in the directory of SQLiteConfigHelper.DataBasePath, holding a list of
 * email strings. WriteConfig reads any existing file, puts the given email first and rewrites the
 * whole file. DownloadService and the constructor do nothing.
 */
using Newtonsoft.Json;
using NLog;
using System.Collections.Generic;
using System.IO;

namespace DuplicateFileDeleter.Helper
{
    public class CollectConfig
    {
        public List<string> email { get; set; }
    }

    public class FileCollectConfig
    {
        private static ILogger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// CollectConfig.json beside the settings file (SQLiteConfigHelper.DataBasePath).
        /// </summary>
        private static string configPath => Path.Combine(Path.GetDirectoryName(SQLiteConfigHelper.DataBasePath), "CollectConfig.json");

        public static void DownloadService()
        {
        }

        public static void WriteConfig(string email)
        {
            // With no file present, the list starts as two empty entries, so a new address fills
            // slot 0 and the list stays at two.
            CollectConfig collect = new CollectConfig() { email = new List<string>() { string.Empty, string.Empty } };
            // A null email writes back an existing file's content unchanged, or writes two empty
            // strings when there is no file.
            if (email == null)
            {
                if (File.Exists(configPath))
                {
                    string json = File.ReadAllText(configPath);
                    collect = JsonConvert.DeserializeObject<CollectConfig>(json);
                }
            }
            else
            {
                if (File.Exists(configPath))
                {
                    string json = File.ReadAllText(configPath);
                    collect = JsonConvert.DeserializeObject<CollectConfig>(json);
                    // A two-entry list grows to three with the new address first; any other length
                    // has its first entry replaced, so [a,b,c] with x becomes [x,b,c].
                    if (collect.email.Count == 2)
                        collect.email.Insert(0, email);
                    else
                        collect.email[0] = email;
                }
                else
                {
                    collect.email[0] = email;
                }
            }

            // Nothing is written when deserialization gave null or the list is empty.
            if (collect != null && collect.email.Count > 0)
            {
                // Overwrites the whole file, creating its folder when none is there yet.
                Directory.CreateDirectory(Path.GetDirectoryName(configPath));
                using (StreamWriter streamWriter = new StreamWriter(configPath))
                {
                    string json = JsonConvert.SerializeObject(collect);
                    streamWriter.Write(json);
                }
            }
        }

        public FileCollectConfig()
        {
        }
    }
}
