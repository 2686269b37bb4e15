/*
 * Holds monitoring settings as one shared object that is filled from the config manager when the
 * type is first used and written back through it by Save. The static constructor loads a stored
 * MonitorConfig, or builds a fresh one with default values if the load yields null. Properties are
 * plain pass-throughs to their fields with no checks, so changes stay in memory until Save is
 * called.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using DuplicateFileDeleter.BLL.Config;
using System;

namespace DuplicateFileDeleter.BLL
{
    [Serializable]
    public class MonitorConfig : IConfig
    {
        #region Static Fields

        /// <summary>
        /// Set once by the static constructor; XmlIgnore keeps it out of serialized output, as it
        /// does for Instance.
        /// </summary>
        [XmlIgnore] private static readonly MonitorConfig instance;

        #endregion Static Fields

        #region Fields

        /// <summary>
        ///     监控目录
        /// </summary>
        private List<string> monitorFolder;

        /// <summary>
        ///     是否用户清空过监控目录文件夹
        /// </summary>
        private bool isUserCleanMonitorPath;

        /// <summary>
        ///     是否定时扫描文件
        /// </summary>
        private bool isTriggerScan;

        /// <summary>
        ///     监控时也打开软件和监控面板
        /// </summary>
        private bool isOpenMonitor;

        /// <summary>
        ///     监控时间
        /// </summary>
        private int monitorTime;

        private bool isBackStageScanShow;

        /// <summary>
        ///     打开监控后也打开Exe软件
        /// </summary>
        private bool isMonitorOpenExe;

        /// <summary>
        ///     监控结束后提醒用户
        /// </summary>
        private bool isReaminMonitorDlg;

        #endregion Fields

        #region Static Constructors

        static MonitorConfig()
        {
            // Runs before the first access to Instance. When Load returns null, the new object has
            // a null folder list, all flags false and a MonitorTime of 0.
            instance = Config.ConfigManager.Instance.Load<MonitorConfig>() ?? new MonitorConfig();
        }

        #endregion Static Constructors

        #region Properties

        [XmlIgnore]
        public static MonitorConfig Instance => instance;

        /// <summary>
        ///     监控目录
        /// </summary>
        public List<string> MonitorFolder
        {
            // Returns the same list object this config holds, so adding to it changes the settings
            // in place; it may be null on a freshly built config.
            get => monitorFolder;
            set => monitorFolder = value;
        }

        /// <summary>
        ///     是否用户清空过监控目录文件夹
        /// </summary>
        public bool IsUserCleanMonitorPath
        {
            get => isUserCleanMonitorPath;
            set => isUserCleanMonitorPath = value;
        }

        /// <summary>
        ///     是否定时扫描文件
        /// </summary>
        public bool IsTriggerScan
        {
            get => isTriggerScan;
            set => isTriggerScan = value;
        }

        /// <summary>
        ///     是否监控文件夹时也打开监控面板
        /// </summary>
        public bool IsOpenMonitor
        {
            get => isOpenMonitor;
            set => isOpenMonitor = value;
        }

        /// <summary>
        ///     监控时间
        /// </summary>
        public int MonitorTime
        {
            get => monitorTime;
            // No range check: zero or negative values are stored as given.
            set => monitorTime = value;
        }

        public bool IsBackStageScanShow
        {
            get => isBackStageScanShow;
            set => isBackStageScanShow = value;
        }

        /// <summary>
        ///     监控时也打开软件
        /// </summary>
        public bool IsMonitorOpenExe
        {
            get => isMonitorOpenExe;
            set => isMonitorOpenExe = value;
        }

        /// <summary>
        ///     监控结束后提醒用户
        /// </summary>
        public bool IsReaminMonitorDlg
        {
            get => isReaminMonitorDlg;
            set => isReaminMonitorDlg = value;
        }

        #endregion Properties

        #region Public Methods and Operators

        /// <summary>
        /// Passes this instance to the config manager's SaveAsync; nothing from that call is
        /// returned to the caller.
        /// </summary>
        public void Save() => Config.ConfigManager.Instance.SaveAsync(this);

        #endregion Public Methods and Operators
    }
}
