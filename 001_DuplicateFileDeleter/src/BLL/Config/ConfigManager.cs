using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using DuplicateFileDeleter.Helper;
using NLog;

namespace DuplicateFileDeleter.BLL.Config
{
    /// <summary>
    /// Reads and writes each config type as XML in a file of its own, ConfigData/&lt;type name&gt;.xml
    /// in the folder of the executing assembly.
    /// </summary>
    public class ConfigManager
    {
        private static readonly string DataPath;
        /// <summary>
        /// The folder is fixed once per process; each config type has its file in it.
        /// </summary>
        static ConfigManager()
        {
            DataPath = "ConfigData";
            DataPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), DataPath);
        }

        protected static readonly ConfigManager _instance = new ConfigManager();

        public static ConfigManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Any read or parse failure, or a null result, writes out a new default instance and
        /// returns it, so this never throws.
        /// </summary>
        public T Load<T>() where T : IConfig, new()
        {
            try
            {
                var content = File.ReadAllText(GetDataFile<T>());
                var config = XmlSerializeHelper.Deserialize<T>(content);
                if (config != null)
                {
                    return config;
                }
                throw new ArgumentNullException();
            }
            catch (Exception)
            {
                /// 加载失败时保存
                var config = new T();
                Save<T>(config);
                return config;
            }
        }

        /// <summary>
        /// Write failures are only logged as warnings and not raised, so callers cannot tell a save
        /// failed.
        /// </summary>
        public void Save<T>(T config) where T : IConfig, new()
        {
            try
            {
                Directory.CreateDirectory(DataPath);
                File.WriteAllText(GetDataFile<T>(), XmlSerializeHelper.Serializer(config));
            }
            catch (Exception e)
            {
                LogManager.GetCurrentClassLogger().Warn(e.ToString());
            }
        }

        /// <summary>
        /// Save on a worker thread.
        /// </summary>
        public Task SaveAsync<T>(T config) where T : IConfig, new()
        {
            return Task.Run(() => Save(config));
        }

        private static string GetDataFile<T>()
        {
            return Path.Combine(DataPath, typeof(T).Name + ".xml");
        }
    }
}
