using System;
using System.Configuration;

namespace DuplicateFileDeleter.Helper
{
    /// <summary>
    /// AppSettings 配置文件帮助类
    /// </summary>
    public sealed class AppConfigHelper
    {
        /// <summary>
        /// 锁定使用的局部同步对象
        /// </summary>
        private static readonly object SYNC_LOCK = new object();

        /// <summary>
        /// 静态实例
        /// </summary>
        private static AppConfigHelper _instance;

        /// <summary>
        /// 静态实例
        /// </summary>
        public static AppConfigHelper Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (SYNC_LOCK)
                    {
                        if (_instance == null)
                        {
                            _instance = new AppConfigHelper();
                        }
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// 下载服务器的Ip地址和端口
        /// </summary>
        private string _downloadServiceUrl;

        /// <summary>
        /// AppConfig 对象
        /// </summary>
        private readonly Configuration _configuration;

        public string DownloadServiceUrl
        {
            private set
            {
                _configuration.AppSettings.Settings["DownloadServiceUrl"].Value = value;
                _configuration.Save();

                _downloadServiceUrl = value;
            }
            get => _downloadServiceUrl;
        }

        /// <summary>
        /// RootDir
        /// </summary>
        public string RootDir => GetAppSettingValue("RootDir", string.Empty);

        /// <summary>
        /// 构造Application配置对象
        /// </summary>
        private AppConfigHelper()
        {
            _configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            _downloadServiceUrl = GetAppSettingValue("DownloadServiceUrl", string.Empty);
        }

        /// <summary>
        /// 获取指定节点指定参数的值
        /// </summary>
        /// <param name="key">属性key值</param>
        /// <param name="defaultValue">属性key不存在时，设置的默认值</param>
        /// <returns>返回key属性的值</returns>
        public T GetAppSettingValue<T>(string key, T defaultValue)
        {
            var result = default(T);
            string value;
            try
            {
                var setting = _configuration.AppSettings.Settings[key];

                if (setting == null) return defaultValue;

                result = defaultValue;

                value = setting.Value;
            }
            catch (Exception exception)
            {
                throw new Exception("key'PortConfigInfo'值配置错误", exception);
            }

            if (!string.IsNullOrWhiteSpace(value))
            {
                result = (T) Convert.ChangeType(value, typeof(T));
            }

            return result;
        }

        /// <summary>
        /// 保存key对应的配置属性值
        /// </summary>
        /// <param name="key">属性的key</param>
        /// <param name="value">属性的值</param>
        public void SetAppSettingValue(string key, string value)
        {
            _configuration.AppSettings.Settings[key].Value = value;
            _configuration.Save();
        }
    }
}
