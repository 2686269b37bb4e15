using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using DuplicateFileDeleter.Models.Base;
using System.Threading.Tasks;
using System.Diagnostics;
using DuplicateFileDeleter.BLL.FileOperator;
using DuplicateFileDeleter.BLL.Ex;
using DuplicateFileDeleter.Enums;
using DuplicateFileDeleter.Enums.DuplicateFile;

namespace DuplicateFileDeleter.BLL.Excute
{
    /// <summary>
    /// Base for a background job that applies one operation to files of type T. Files are queued in
    /// concurrent bags so producers and the worker can touch them without sharing a list.
    /// </summary>
    public abstract class FileOperatorBase<T> : IDisposable
        where T : class, IFileInfoBase
    {
        #region 成员变量

        /// <summary>
        /// Shared lock object for subclasses that change state outside the concurrent bags.
        /// </summary>
        protected readonly object _lockObj = new object();
        /// <summary>
        /// Folders that failed during the run. This is a plain list, so writers need to hold
        /// _lockObj when several threads add to it.
        /// </summary>
        public List<String> _errorFolders = new List<String>();

        public IFileInfoBase _lastOperFile = null;
        /// <summary>
        /// Files waiting to be processed. A ConcurrentBag gives no order, so files may be handled
        /// in any order.
        /// </summary>
        protected ConcurrentBag<T> _cacheNeedOperateFiles = new ConcurrentBag<T>();
        protected ConcurrentBag<T> _cacheOperatedFiles = new ConcurrentBag<T>();

        /// <summary>
        /// Two separate events: one wakes the worker when files arrive, the other signals waiters
        /// that the task has ended.
        /// </summary>
        protected AutoResetEvent _autoResetEvent = new AutoResetEvent(false);
        protected AutoResetEvent _waitTaskFinished = new AutoResetEvent(false);
        protected Task _task = null;
        protected CancellationTokenSource _cancellationToken = null;

        /// <summary>
        /// Set once no more files will be added, so the worker can finish after it drains the bag.
        /// </summary>
        protected bool _endAddFiles = false;
        protected bool _isRunning = false;

        protected readonly Stopwatch _updateStopwatch = new Stopwatch();
        protected readonly Stopwatch _checkStopwatch = new Stopwatch();
        /// <summary>
        /// Progress is reported every 50 ms or every 4000 files.
        /// </summary>
        protected int _updateInterval = 50;
        protected int _updateCount = 4000;

        public virtual OperateType OperateType
        {
            get;
        }
        public event Action<OperateType, OperatorUpdateInfo<T>> UpdateCurrentInfo;
        public event Action<OperateType, List<T>> UpdateNextOperateFiles;
        public event Action<OperateType, List<String>, IFileInfoBase> OperateFinished;

        #endregion

        #region 公有属性

        /// <summary>
        /// True once Stop was called, and before the first Start.
        /// </summary>
        protected bool NeedStop
        {
            get
            {                
                return _cancellationToken == null || _cancellationToken.IsCancellationRequested;
            }
        }

        protected long _allNeedOperateCount = 0;
        /// <summary>
        /// Files added so far (AddOperateFiles).
        /// </summary>
        public long AllNeedOperateCount
        {
            get
            {
                return Interlocked.Read(ref _allNeedOperateCount);
            }
            set
            {
                Interlocked.Exchange(ref _allNeedOperateCount, value);
            }
        }

        protected long _operatedCount = 0;
      
        protected ulong _operatedSize = 0;

        protected long _needNextUpdateCount = 0;
        /// <summary>
        /// Files handed on to the next operation so far (ToUpdateFile).
        /// </summary>
        public long NeedNextOperateCount
        {
            get
            {
                return Interlocked.Read(ref _needNextUpdateCount);
            }
            set
            {
                Interlocked.Exchange(ref _needNextUpdateCount, value);
            }
        }

        #endregion

        #region 构造函数

        protected FileOperatorBase()
        {
            
        }

        #endregion

        #region 公有方法

        /// <summary>
        /// Starts the worker; files may be added before or after.
        /// </summary>
        public void Start()
        {
            if (_isRunning)
                return;
            _isRunning = true;
            _endAddFiles = false;
            _cancellationToken = new CancellationTokenSource();
            _updateStopwatch.Restart();
            _checkStopwatch.Restart();
            AfterStart();
            _task = Task.Factory.StartNew(TaskWork, TaskCreationOptions.LongRunning);
        }

        /// <summary>
        /// Ends the run early: the worker leaves the files not yet handled and reports OperateFinished.
        /// </summary>
        public void Stop()
        {
            _cancellationToken?.Cancel();
            _autoResetEvent.Set();
        }
      
        /// <summary>
        /// Blocks until the run has ended and OperateFinished has been raised.
        /// </summary>
        public void Wait()
        {
            while (Volatile.Read(ref _isRunning))
            {
                _waitTaskFinished.WaitOne(_updateInterval);
            }
        }

        public void AddOperateFiles(List<T> fileInfos)
        {
            foreach (var fileInfo in fileInfos)
            {
                _cacheNeedOperateFiles.Add(fileInfo);
            }
            Interlocked.Add(ref _allNeedOperateCount, fileInfos.Count);
            _autoResetEvent.Set();
        }

        /// <summary>
        /// No more files will come: the worker ends once it has handled those it has.
        /// </summary>
        public void EndAddOperateFiles()
        {
            _endAddFiles = true;
            _autoResetEvent.Set();
        }

        #endregion

        #region 受保护方法
        protected void TaskWork()
        {
            try
            {
                while (!NeedStop)
                {
                    if (_cacheNeedOperateFiles.TryTake(out T scanFile))
                    {
                        try
                        {
                            OperateFile(scanFile);
                        }
                        catch (Exception)
                        {
                            // A file that cannot be read or handled is reported, the others go on.
                            ToUpdateErrorPath(scanFile.FullPath);
                        }
                        _operatedCount++;
                        _operatedSize += scanFile.Size;
                        _lastOperFile = scanFile;
                        OnUpdateCurrentInfo(scanFile);
                        OnUpdateNextOperateFiles();
                    }
                    else if (Volatile.Read(ref _endAddFiles) && _cacheNeedOperateFiles.IsEmpty)
                    {
                        break;
                    }
                    else
                    {
                        _autoResetEvent.WaitOne(_updateInterval);
                        OnUpdateNextOperateFiles();
                    }
                }
            }
            finally
            {
                TaskCompleted();
            }
        }

        /// <summary>
        /// Hands on what is left, reports the last progress, then OperateFinished.
        /// </summary>
        protected void TaskCompleted()
        {
            OnUpdateNextOperateFiles(true);
            OnUpdateCurrentInfo(_lastOperFile as T, true);
            OnOperateFinished();
            _isRunning = false;
            _waitTaskFinished.Set();
        }

        protected virtual void AfterStart()
        {
            
        }

        protected virtual void OperateFile(T scanFile)
        {
           
        }

        /// <summary>
        /// Hands the file on to the next operation (UpdateNextOperateFiles).
        /// </summary>
        protected void ToUpdateFile(T scanFile)
        {
            _cacheOperatedFiles.Add(scanFile);
            Interlocked.Increment(ref _needNextUpdateCount);
        }

        /// <summary>
        /// Hands on every file whose key an earlier file had: the first file of a key waits in the
        /// dictionary, the second takes it along (its entry becomes null), later ones go alone.
        /// </summary>
        protected void ToUpdateRepeatedFile<TKey>(ConcurrentDictionary<TKey, T> files, TKey key, T scanFile)
        {
            if (files.TryAdd(key, scanFile))
                return;
            if (files.TryGetValue(key, out T first) && first != null && files.TryUpdate(key, null, first))
            {
                ToUpdateFile(first);
            }
            ToUpdateFile(scanFile);
        }

        protected void ToUpdateErrorPath(string errorPath)
        {
            lock (_lockObj)
            {
                _errorFolders.Add(errorPath);
            }
        }

        protected void OnOperateFinished()
        {
            List<string> errorFolders;
            lock (_lockObj)
            {
                errorFolders = new List<string>(_errorFolders);
            }
            OperateFinished?.Invoke(OperateType, errorFolders, _lastOperFile);
        }

        /// <summary>
        /// Reports the progress at most every _updateInterval ms, unless force is set.
        /// </summary>
        private void OnUpdateCurrentInfo(T currentFile, bool force = false)
        {
            if (!force && _updateStopwatch.ElapsedMilliseconds < _updateInterval)
                return;
            _updateStopwatch.Restart();
            UpdateCurrentInfo?.Invoke(OperateType, new OperatorUpdateInfo<T>
            {
                AllCount = AllNeedOperateCount,
                OperatorCount = _operatedCount,
                NewOperateCount = NeedNextOperateCount,
                OperatorSize = _operatedSize,
                CurrentOperatorFile = currentFile
            });
        }

        /// <summary>
        /// When force is true, the update can be forced regardless of the interval and count
        /// limits.
        /// </summary>
        protected void OnUpdateNextOperateFiles(bool force = false)
        {
            if (!force && _checkStopwatch.ElapsedMilliseconds < _updateInterval && _cacheOperatedFiles.Count < _updateCount)
                return;
            _checkStopwatch.Restart();
            var files = _cacheOperatedFiles.TakeAll();
            if (files.Count > 0)
            {
                UpdateNextOperateFiles?.Invoke(OperateType, files);
            }
        }
       
        /// <summary>
        /// Forgets the files and counts of the last run.
        /// </summary>
        public virtual void Clear()
        {
            _cacheNeedOperateFiles.Clear();
            _cacheOperatedFiles.Clear();
            lock (_lockObj)
            {
                _errorFolders.Clear();
            }
            _lastOperFile = null;
            _allNeedOperateCount = 0;
            _needNextUpdateCount = 0;
            _operatedCount = 0;
            _operatedSize = 0;
        }

        public virtual void Dispose()
        {
            Stop();
            Clear();
        }
        #endregion
    }
}
