using System;
using System.IO;
using System.Reflection;

namespace DuplicateFileDeleter.BLL.Config
{
    /// <summary>
    /// Reads and writes one XML settings file, ConfigData, in the folder of the executing assembly.
    /// </summary>
    public class ConfigManager
    {
        private static readonly string DataPath;
        /// <summary>
        /// The path is fixed once per process; every config type uses this same file.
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
                var content = File.ReadAllText(DataPath);
                var obj = XmlHelper.Deserialize<T>(content);
                if (obj != null)
                {
                    return obj;
                }
                throw new ArgumentNullException();
            }
            catch (Exception)
            {
                /// 加载失败时保存
                var obj = new T();
                Save<T>(obj);
                return obj;
            }
        }

        /// <summary>
        /// Write failures are only logged as warnings and not raised, so callers cannot tell a save
        /// failed.
        /// </summary>
        public void Save<T>(T obj) where T : IConfig, new()
        {
            try
            {
                File.WriteAllText(DataPath, XmlHelper.Serialize(obj));
            }
            catch (Exception e)
            {
                LogManager.GetCurrentClassLogger().Warn(e.AllMessage());
            }
        }
    }
}
