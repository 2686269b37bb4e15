namespace DuplicateFileDeleter.BLL
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Threading;
    using DuplicateFileDeleter.Common.Bases;
    using DuplicateFileDeleter.Models.Scan;
    using DuplicateFileDeleter.Properties;
    using DuplicateFileDeleter.Resources;
    using NLog;

    /// <summary>
    /// 后台扫描管理器
    /// </summary>
    public class BackStageManager
    {
        /// <summary>
        /// Logger
        /// </summary>
        protected ILogger _logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 后台扫描结束事件
        /// </summary>
        public event Action<bool, string> BackStageScanFinish;

        private long _lastTime;

        private readonly AutoResetEvent _delayTask = new AutoResetEvent(false);

        private readonly object _delayTaskLock = new object();

        private bool _isLightUseDisk;

        private Stopwatch _scanStopwatch;

        /// <summary>
        /// Created in the static constructor, so the instance exists before any member is used and
        /// creation is thread-safe.
        /// </summary>
        private static readonly BackStageManager LazySingleton;

        static BackStageManager()
        {
            LazySingleton = new BackStageManager();
        }

        /// <summary>
        /// 普通扫描的文件夹分组
        /// The groups the last background scan found; a new start reports only duplicates not among them.
        /// </summary>
        public RootFileGroups RootFileGroups { get; } = new RootFileGroups();

        public static BackStageManager Instance
        {
            get
            {
                return LazySingleton;
            }
        }

        /// <summary>
        /// 开始扫描
        /// </summary>
        public void StartScan()
        {
            // Serialises starting a scan, so two callers cannot reset the stopwatch or start
            // overlapping scans at once.
            lock (_delayTaskLock)
            {
                _logger.Info<string>("BackstageScanSettingPath{0}", "BeginNomalScanByManager");
                _scanStopwatch = Stopwatch.StartNew();
                List<IFileGroupInfo> fileGroups = RootFileGroups.GetFileGroups();
                // The scan is keyed by the background-manager instance name; StopScan and the
                // resume methods use the same key to reach it.
                ScannerMaster.Instance.StartScan(FixedInstanceName.Get(FixedType.BackgroundScanManager), fileGroups, null, OnScanFinished, delegate(Exception ex)
                {
                    _logger.Error(ex);
                });
            }
            // The scan time is saved outside the lock, right after the scan is requested rather
            // than when it finishes.
            SettingDll.Default.ScanStatus = AutoScanUtil.GetCurrentTimeAndLetSettingIs();
            SettingDll.Default.Save();
            _logger.Info("BackStage End Trigger: " + SettingDll.Default.ScanStatus);
        }

        /// <summary>
        /// 扫描停止
        /// </summary>
        public void StopScan()
        {
            // Clearing the event drops every finish subscriber, so callers must subscribe again
            // before the next scan.
            BackStageScanFinish = null;
            _logger.Info("BackgroundScanFinished_Manager_Stop");
            ScannerMaster.Instance.StopScan(FixedInstanceName.Get(FixedType.BackgroundScanManager));
        }

        /// <summary>
        /// Stops the background scan and, when monitoring is on in the settings (read again), starts it
        /// with the given finish handler: the program's start and the monitor settings' save call it.
        /// </summary>
        public void RestartScan(Action<bool, string> onFinish)
        {
            StopScan();
            SettingDll.Default.Reload();
            if (!SettingDll.Default.RealtimeBackstageScanning)
            {
                return;
            }
            BackStageScanFinish += onFinish;
            StartScan();
        }

        /// <summary>
        /// After each background scan: keeps its groups and raises BackStageScanFinish with whether
        /// duplicates not reported before turned up and the result text.
        /// </summary>
        private void OnScanFinished(bool isNew, RootFileGroups fileGroups)
        {
            RootFileGroups.AllFileGroups = fileGroups.AllFileGroups;
            RootFileGroups.Update();
            BackStageScanFinish?.Invoke(isNew, string.Format(Strings.BackStageScanResult, fileGroups.AllGroupCount, fileGroups.AllFileCount));
        }

        /// <summary>
        /// 在扫描的过程中,发生错误的时侯,继续进行扫描
        /// </summary>
        /// <param name="fileGroups"></param>
        private void OnResumeScanByScanError(List<IFileGroupInfo> fileGroups)
        {
            // Resuming happens only while real-time background scanning is enabled in the
            // settings.
            if (SettingDll.Default.RealtimeBackstageScanning)
            {
                _logger.Info("BackstageScanSettingPath{0}", "ManagerScanErrorResume");
                ScannerMaster.Instance.ResumeScanNew(FixedInstanceName.Get(FixedType.BackgroundScanManager), null, null, delegate(Exception ex)
                {
                    _logger.Error(ex);
                }, fileGroups);
            }
        }

        /// <summary>
        /// 在扫描的过程中,发生错误的时侯,继续进行扫描
        /// </summary>
        private void OnResumeScanByError(List<string> paths, int retryTimes)
        {
            if (SettingDll.Default.RealtimeBackstageScanning)
            {
                _logger.Info("BackstageScanSettingPath{0}", "ScanErrorResume");
                ScannerMaster.Instance.ResumeScanNew(FixedInstanceName.Get(FixedType.BackgroundScanManager), null, null, delegate(Exception ex)
                {
                    _logger.Error(ex);
                }, paths);
            }
        }
    }
}
