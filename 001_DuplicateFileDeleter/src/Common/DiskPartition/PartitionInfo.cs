/*
 * Takes a snapshot of one drive's details from a DriveInfo when constructed. Name and type are
 * read straight away, and readiness is checked on a worker thread with a time limit. Format, sizes
 * and label are read only for a ready drive, so an unready one keeps null and zero values. Any
 * exception while reading is logged and leaves whatever fields were read so far.
 */
namespace DuplicateFileDeleter.Common.DiskPartition
{
    using System;
    using System.IO;
    using System.Threading;
    using DuplicateFileDeleter.Common.Bases;

    /// <summary>
    /// 分区信息
    /// </summary>
    public class PartitionInfo
    {
        private readonly string _name;

        private readonly DriveType _driveType;

        private readonly string _driveFormat;

        private readonly bool _isReady;

        private readonly long _totalFreeSpace;

        private readonly long _totalSize;

        private string _volumeLabel;

        /// <summary>
        /// Set by callers, not by either constructor.
        /// </summary>
        public int PartitionIdex { get; set; }

        public int DiskIndex { get; set; }

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public DriveType DriveType
        {
            get
            {
                return _driveType;
            }
        }

        public string DriveFormat
        {
            get
            {
                return _driveFormat;
            }
        }

        public bool IsReady
        {
            get
            {
                return _isReady;
            }
        }

        public long TotalFreeSpace
        {
            get
            {
                return _totalFreeSpace;
            }
        }

        public long TotalSize
        {
            get
            {
                return _totalSize;
            }
        }

        public string VolumeLabel
        {
            get
            {
                return _volumeLabel;
            }
            set
            {
                _volumeLabel = value;
            }
        }

        /// <summary>
        /// Leaves every field at its default: null name, DriveType.Unknown, not ready and zero
        /// sizes.
        /// </summary>
        public PartitionInfo()
        {
        }

        public PartitionInfo(DriveInfo driveInfo)
        {
            try
            {
                _name = driveInfo.Name;
                _driveType = driveInfo.DriveType;
                bool isReady = false;
                // IsReady can block on slow or disconnected drives; it runs on a worker thread, and
                // a drive that has not answered within three seconds counts as not ready.
                Excute(() => driveInfo.IsReady, ready => isReady = ready, 3000);
                _isReady = isReady;
                if (_isReady)
                {
                    _driveFormat = driveInfo.DriveFormat;
                    _totalFreeSpace = driveInfo.TotalFreeSpace;
                    _totalSize = driveInfo.TotalSize;
                    VolumeLabel = driveInfo.VolumeLabel;
                }
            }
            catch (Exception e)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(e);
            }
        }

        /// <summary>
        /// Runs actionBefore on a background thread and waits up to ms milliseconds, or with no
        /// limit when ms is 0 or less. actionAfter gets true only if the call finished in time and
        /// returned true.
        /// </summary>
        public void WaitTask(Func<bool> actionBefore, Action<bool> actionAfter, int ms = 0)
        {
            bool result = false;
            AutoResetEvent finished = new AutoResetEvent(false);
            Thread worker = new Thread(() =>
            {
                try
                {
                    // A thrown exception is logged and leaves result false; the finally block
                    // still signals, so the waiter is released at once.
                    result = actionBefore();
                }
                catch (Exception e)
                {
                    NLog.LogManager.GetCurrentClassLogger().Error(e);
                }
                finally
                {
                    finished.Set();
                }
            });
            // Marked as background, so a call that never returns after a timeout does not keep the
            // process alive.
            worker.IsBackground = true;
            worker.Start();

            bool completed = ms > 0 ? finished.WaitOne(ms) : finished.WaitOne();
            actionAfter?.Invoke(completed && result);
        }

        /// <summary>
        /// Same as WaitTask; the constructor calls it by this name.
        /// </summary>
        public void Excute(Func<bool> actionBefore, Action<bool> actionAfter, int ms = 0)
        {
            this.WaitTask(actionBefore, actionAfter, ms);
        }
    }
}
