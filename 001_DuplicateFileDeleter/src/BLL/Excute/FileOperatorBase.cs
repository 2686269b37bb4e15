using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using DuplicateFileDeleter.Models.Base;
using System.Threading.Tasks;
using System.Diagnostics;
using DuplicateFileDeleter.BLL.FileOperator;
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
        /// As written, this always returns true.
        /// </summary>
        protected bool NeedStop
        {
            get
            {                
                return true;
            }
        }

        protected long _allNeedOperateCount = 0;
        /// <summary>
        /// The getter always returns 0 and the setter discards the value, so _allNeedOperateCount
        /// is never exposed.
        /// </summary>
        public long AllNeedOperateCount
        {
            get
            {
                return 0;
            }
            set
            {
                
            }
        }

        protected long _operatedCount = 0;
      
        protected ulong _operatedSize = 0;

        protected long _needNextUpdateCount = 0;
        /// <summary>
        /// Like AllNeedOperateCount, the getter always returns 0 and the setter ignores its input.
        /// </summary>
        public long NeedNextOperateCount
        {
            get
            {
                return 0;
            }
            set
            {
                
            }
        }

        #endregion

        #region 构造函数

        protected FileOperatorBase()
        {
            
        }

        #endregion

        #region 公有方法

        public void Start()
        {
            
        }

        public void Stop()
        {
            
        }
      
        public void Wait()
        {
            
        }

        public void AddOperateFiles(List<T> fileInfos)
        {
            
        }

        public void EndAddOperateFiles()
        {
           
        }

        #endregion

        #region 受保护方法
        protected void TaskWork()
        {
            
        }

        protected void TaskCompleted()
        {
           
        }

        protected virtual void AfterStart()
        {
            
        }

        protected virtual void OperateFile(T scanFile)
        {
           
        }

        protected void ToUpdateFile(T scanFile)
        {
           
        }

        protected void ToUpdateErrorPath(string errorPath)
        {
            
        }

        protected void OnOperateFinished()
        {

        }

        /// <summary>
        /// When power is true, the update can be forced regardless of the interval and count
        /// limits.
        /// </summary>
        protected void OnUpdateNextOperateFiles(bool power = false)
        {
            
        }
       
        public virtual void Clear()
        {
            
        }

        public virtual void Dispose()
        {
            
        }
        #endregion
    }
}
