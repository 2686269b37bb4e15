/*
 * Keeps one shared cleaner per file type T and turns its events into progress and finish reports.
 * Start empties CleanFileInfos, hooks the file cleaner's three events, and starts a half-second
 * timer and a stopwatch. While the cleaner works, each finished file is recorded in
 * CleanFileInfos, and operation updates become percent reports through UpdateInfo. The timer adds
 * the current path and the elapsed time. When the cleaner finishes or Stop is called, the timer
 * halts, a Finish report goes out, and CleanFinished gets the statistics text.
 */
namespace DuplicateFileDeleter.BLL
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Timers;
    using DuplicateFileDeleter.BLL.Factory;
    using DuplicateFileDeleter.BLL.FileClean;
    using DuplicateFileDeleter.BLL.FileOperator;
    using DuplicateFileDeleter.Enums.Base;
    using DuplicateFileDeleter.Enums.DuplicateFile;
    using DuplicateFileDeleter.Models.Base;

    /// <summary>
    /// 清理管理类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public partial class CleanManager<T> : IDisposable where T : class, IFileInfoBase
    {
        /// <summary>
        /// Created once per closed generic type with the move-to-recycle-bin strategy, which the
        /// CleanType property reports.
        /// </summary>
        private FileCleaner<T> _cleaner = FileCleanerFactory<T>.Create(CleanType.MoveToRecycleBin);

        private Action<CleanUpdateInfo> _updateInfo;

        private Action<string> _cleanFinished;

        private Timer _updateTimer;

        /// <summary>
        /// Reused by every timer tick, so listeners on the timer path get the same object each time
        /// with its fields overwritten.
        /// </summary>
        private CleanUpdateInfo _lastCleanUpdateInfo = new CleanUpdateInfo();

        protected Stopwatch _scanStopwatch;

        /// <summary>
        /// 清理过程信息
        /// </summary>
        public event Action<CleanUpdateInfo> UpdateInfo
        {
            add { _updateInfo += value; }
            remove { _updateInfo -= value; }
        }

        public event Action<string> CleanFinished
        {
            add { _cleanFinished += value; }
            remove { _cleanFinished -= value; }
        }

        /// <summary>
        /// 当前清理进度
        /// </summary>
        public float CurrentPercent { get => _currentPercent; set => _currentPercent = value; }

        /// <summary>
        /// 获取或设置清理文件信息
        /// </summary>
        public List<T> CleanFileInfos { get; set; }

        /// <summary>
        /// 清理类型
        /// </summary>
        public CleanType CleanType => _cleaner.CleanType;

        /// <summary>
        /// 当前清理管理器进度
        /// </summary>
        protected float _currentPercent;

        #region

        /// <summary>
        /// There is one instance per T, because a generic class keeps separate static fields for
        /// each closed type; the private constructor makes this the only instance.
        /// </summary>
        private static readonly CleanManager<T> LazySingleton = new CleanManager<T>();

        public static CleanManager<T> Instance
        {
            get
            {
                return CleanManager<T>.LazySingleton;
            }
        }

        #endregion

        private CleanManager()
        {
        }

        public void Start()
        {
            if (_updateTimer == null)
            {
                // The timer is built only on the first Start and kept for later ones; Dispose sets
                // it back to null, so the next Start builds a new one.
                _updateTimer = new Timer();
                _updateTimer.Enabled = true;
                _updateTimer.Interval = 500.0;
                _updateTimer.Elapsed += OnUpdateTimerElapsed;
            }

            // CleanFileInfos must already be set before Start, since it is cleared here, not
            // created.
            CleanFileInfos.Clear();
            // Removed first, so that a second Start does not add them twice.
            _cleaner.FinishCleanFile -= CleanFile;
            _cleaner.FinishOperation -= SendFinishInformation;
            _cleaner.UpdateCurrentInfo -= SendOperatorInformation;
            _cleaner.FinishCleanFile += CleanFile;
            _cleaner.FinishOperation += SendFinishInformation;
            _cleaner.UpdateCurrentInfo += SendOperatorInformation;
            _updateTimer.Start();

            // Each Start makes a new stopwatch, so the elapsed time restarts with each clean; Stop
            // and the finish report both read it.
            _scanStopwatch = Stopwatch.StartNew();
        }

        private void OnUpdateTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Progress is reported once a file is being processed.
            if (!string.IsNullOrEmpty(_cleaner.ProcessingPath))
            {
                // Example: 3725.4 seconds gives hours 1, minutes 125.4 / 60 → 2 and seconds 5.4,
                // shown as 01:02:05.4.
                double totalSeconds = _scanStopwatch.Elapsed.TotalSeconds;
                int hours = (int)(totalSeconds / 3600.0);
                int minutes = (int)(totalSeconds % 3600.0 / 60.0);
                float seconds = (float)(totalSeconds % 60.0);
                _lastCleanUpdateInfo.CurrentPath = _cleaner.ProcessingPath;
                _lastCleanUpdateInfo.ScanHandleType = ScanHandleType.Clean;
                _lastCleanUpdateInfo.HaveScannedComputedHour = hours.ToString("00") + ":" + minutes.ToString("00") + ":" + seconds.ToString("00.0");
                _lastCleanUpdateInfo.CurrentPercent = CurrentPercent;
                // Raised on a thread-pool thread, not on the thread that called Start.
                _updateInfo?.Invoke(_lastCleanUpdateInfo);
            }
        }

        public void Stop()
        {
            // The finish report is sent right after halting the cleaner, with the percent already
            // reset to 0.
            _cleaner.Stop();
            _currentPercent = 0;
            _scanStopwatch.Stop();

            SendFinishInformation();
        }

        /// <summary>
        /// 清空信息
        /// </summary>
        public void Clear()
        {
        }

        public void Dispose()
        {
            // Only the timer and the event hooks are dropped; the singleton and its cleaner
            // remain, so Start can run again.
            if (_updateTimer != null)
            {
                _updateTimer.Enabled = false;
                _updateTimer.Elapsed -= OnUpdateTimerElapsed;
                _updateTimer = null;
            }
            // Every handler Start added is removed here.
            _cleaner.FinishCleanFile -= CleanFile;
            _cleaner.FinishOperation -= SendFinishInformation;
            _cleaner.UpdateCurrentInfo -= SendOperatorInformation;
        }

        /// <summary>
        /// 清理过程中,操作完文件后,发送文件处理信息(数量统计)
        /// </summary>
        /// <param name="operateType"></param>
        /// <param name="filePaths"></param>
        /// <param name="model"></param>
        private void CleanFile(OperateType operateType, List<string> filePaths, IFileInfoBase model)
        {
            // For cache deletion the list stops growing at 10000 entries and later files go
            // unrecorded; other clean types have no cap.
            if (CleanType == CleanType.CacheDelete && CleanFileInfos.Count >= 10000)
            {
                return;
            }
            // Models that are not of type T are ignored.
            T file = model as T;
            if (file == null)
            {
                return;
            }

            // Replaces the first earlier entry whose FullPath is among filePaths, then appends the
            // new model, so the newest record ends up last.
            int index = CleanFileInfos.FindIndex((T cleaned) => filePaths.Contains(cleaned.FullPath));
            if (index != -1)
            {
                CleanFileInfos.RemoveAt(index);
            }
            CleanFileInfos.Add(file);
        }

        /// <summary>
        /// 发送操作信息
        /// </summary>
        /// <param name="operateType"></param>
        /// <param name="info"></param>
        private void SendOperatorInformation(OperateType operateType, OperatorUpdateInfo<T> info)
        {
            // Example: 3 of 12 done gives 25; when AllCount is 0 the percent is 0 instead of a
            // division by zero.
            _currentPercent = info.AllCount > 0 ? info.OperatorCount * 100f / info.AllCount : 0;
            CleanUpdateInfo cleanUpdateInfo = new CleanUpdateInfo
            {
                Type = ProcessType.PublicInformation,
                Info = info.Info,
                ScanHandleType = ScanHandleType.Clean,
                CurrentPercent = CurrentPercent
            };

            _updateInfo?.Invoke(cleanUpdateInfo);
        }

        /// <summary>
        /// 发送文件完成的信息
        /// </summary>
        private void SendFinishInformation()
        {
            // Reached from the cleaner's FinishOperation and from Stop; the timer is stopped first
            // so no further progress ticks are scheduled after the finish report.
            _updateTimer?.Stop();
            CleanUpdateInfo cleanUpdateInfo = new CleanUpdateInfo
            {
                Type = ProcessType.PublicInformation,
                ScanHandleType = ScanHandleType.Finish,
                Time = this._scanStopwatch.Elapsed,
                Info = Resources.Strings.ImageMain,
                CurrentPercent = CurrentPercent
            };

            _updateInfo?.Invoke(cleanUpdateInfo);
            // UpdateInfo listeners get the Finish report before CleanFinished receives the text
            // from SetStatisticsResult.
            _cleanFinished?.Invoke(SetStatisticsResult());
        }
    }
}
