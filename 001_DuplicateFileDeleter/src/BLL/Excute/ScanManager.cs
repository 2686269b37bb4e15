using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using DuplicateFileDeleter.BLL.Factory;
using DuplicateFileDeleter.BLL.FileOperator;
using DuplicateFileDeleter.BLL.FileScan;
using DuplicateFileDeleter.BLL.FileScan.ContentScan;
using DuplicateFileDeleter.Models.Base;
using DuplicateFileDeleter.Models.Scan;
using FileCategory = DuplicateFileDeleter.Enums.DuplicateFile.FileCategory;
using OperateType = DuplicateFileDeleter.Enums.DuplicateFile.OperateType;
using ScanType = DuplicateFileDeleter.Enums.DuplicateFile.ScanType;

namespace DuplicateFileDeleter.BLL.Excute
{
    /// <summary>
    /// One duplicate search, as the scan page runs it. Content: the walk (FileScannerFactory) hands the
    /// files of a repeated size on to the low content code stage, its repeated codes go on to the whole
    /// content code stage, and the files of each repeated whole code form a group. FileName: the walk's
    /// files of a repeated name form the groups.
    /// </summary>
    public class ScanManager : IDisposable
    {
        private readonly object _lockObj = new object();
        private readonly FileScanner _scanner;
        private readonly List<FileOperatorBase<IScanFileInfo>> _stages = new List<FileOperatorBase<IScanFileInfo>>();
        private readonly List<IScanFileInfo> _repeatFiles = new List<IScanFileInfo>();
        private readonly List<string> _errorFolders = new List<string>();
        private readonly Dictionary<OperateType, OperatorUpdateInfo<IScanFileInfo>> _stageInfos = new Dictionary<OperateType, OperatorUpdateInfo<IScanFileInfo>>();
        private readonly Stopwatch _scanStopwatch = new Stopwatch();
        private readonly Stopwatch _updateStopwatch = new Stopwatch();
        private string _currentFilePath;
        private int _finished;

        /// <summary>
        /// Progress, at most every 100 ms and once at the end (a new object each time).
        /// </summary>
        public event Action<ScanUpdateInfo> UpdateInfo;

        /// <summary>
        /// The search has ended (done or stopped); the folders and files that could not be read.
        /// </summary>
        public event Action<List<string>> ScanFinished;

        public ScanManager(ScanType scanType, List<string> targetDirs, FileCategory categories = FileCategory.All)
        {
            ScanType = scanType;
            _scanner = FileScannerFactory.Create(scanType);
            _scanner.TargetDirs = targetDirs;
            _scanner.ScanCategory = categories;
            _stages.Add(_scanner);
            if (scanType == ScanType.Content)
            {
                _stages.Add(new LowContentScanner());
                _stages.Add(new WholeContentScanner());
            }
            for (int i = 0; i < _stages.Count; i++)
            {
                var next = i + 1 < _stages.Count ? _stages[i + 1] : null;
                _stages[i].UpdateCurrentInfo += OnUpdateCurrentInfo;
                _stages[i].OperateFinished += OnStageFinished;
                if (next != null)
                {
                    _stages[i].UpdateNextOperateFiles += (type, files) => next.AddOperateFiles(files);
                    _stages[i].OperateFinished += (type, errors, last) => next.EndAddOperateFiles();
                }
                else
                {
                    _stages[i].UpdateNextOperateFiles += OnRepeatFiles;
                    _stages[i].OperateFinished += OnLastStageFinished;
                }
            }
        }

        public ScanType ScanType { get; }

        /// <summary>
        /// The groups found; filled when the search ends.
        /// </summary>
        public RootFileGroups RootFileGroups { get; } = new RootFileGroups();

        /// <summary>
        /// The per-category summary of the groups; set when the search ends.
        /// </summary>
        public AggregateInfo AggregateInfo { get; private set; }

        public bool IsFinished
        {
            get { return _finished == 1; }
        }

        public List<string> ErrorFolders
        {
            get
            {
                lock (_lockObj)
                {
                    return new List<string>(_errorFolders);
                }
            }
        }

        public void Start()
        {
            _scanStopwatch.Start();
            _updateStopwatch.Start();
            for (int i = _stages.Count - 1; i >= 0; i--)
            {
                _stages[i].Start();
            }
        }

        public void Stop()
        {
            _stages.ForEach(stage => stage.Stop());
        }

        /// <summary>
        /// Blocks until the search has ended and its groups are built.
        /// </summary>
        public void Wait()
        {
            _stages.ForEach(stage => stage.Wait());
        }

        public void Dispose()
        {
            Stop();
            _stages.ForEach(stage => stage.Dispose());
        }

        private void OnUpdateCurrentInfo(OperateType operateType, OperatorUpdateInfo<IScanFileInfo> info)
        {
            ScanUpdateInfo updateInfo;
            lock (_lockObj)
            {
                _stageInfos[operateType] = info;
                if (info.CurrentOperatorFile != null)
                    _currentFilePath = info.CurrentOperatorFile.FullPath;
                if (_updateStopwatch.ElapsedMilliseconds < 100)
                    return;
                _updateStopwatch.Restart();
                updateInfo = GetUpdateInfo();
            }
            UpdateInfo?.Invoke(updateInfo);
        }

        /// <summary>
        /// Files found and their size per category, the file last handled, the share of the files
        /// handed to the stages that they have handled, and the time since Start.
        /// </summary>
        private ScanUpdateInfo GetUpdateInfo()
        {
            var categoryInfos = _scanner.GetCategoryInfos();
            long all = _stageInfos.Values.Sum(info => info.AllCount);
            var updateInfo = new ScanUpdateInfo
            {
                AllCount = (ulong)categoryInfos.Sum(info => (long)info.AllCount),
                AllSize = (ulong)categoryInfos.Sum(info => (decimal)info.AllSize),
                CurrentFilePath = _currentFilePath,
                Percent = all == 0 ? 0 : _stageInfos.Values.Sum(info => info.OperatorCount) * 100.0 / all,
                UsedTime = _scanStopwatch.Elapsed.ToString(@"hh\:mm\:ss")
            };
            categoryInfos.ForEach(updateInfo.ScanInfoDict.Add);
            return updateInfo;
        }

        private void OnRepeatFiles(OperateType operateType, List<IScanFileInfo> files)
        {
            lock (_lockObj)
            {
                _repeatFiles.AddRange(files);
            }
        }

        private void OnStageFinished(OperateType operateType, List<string> errorFolders, IFileInfoBase lastFile)
        {
            lock (_lockObj)
            {
                _errorFolders.AddRange(errorFolders);
            }
        }

        private void OnLastStageFinished(OperateType operateType, List<string> errorFolders, IFileInfoBase lastFile)
        {
            if (Interlocked.Exchange(ref _finished, 1) == 1)
                return;
            _scanStopwatch.Stop();
            ScanUpdateInfo updateInfo;
            lock (_lockObj)
            {
                if (ScanType == ScanType.FileName)
                    RootFileGroups.AddFiles(_repeatFiles, file => file.FileName.ToUpperInvariant());
                else
                    RootFileGroups.AddFiles(_repeatFiles, file => file.FeatureCode.Code);
                updateInfo = GetUpdateInfo();
            }
            RootFileGroups.Update();
            AggregateInfo = GetAggregateInfo();
            UpdateInfo?.Invoke(updateInfo);
            ScanFinished?.Invoke(ErrorFolders);
        }

        /// <summary>
        /// The row of all duplicates first, then one per category, in the default order; of the
        /// groups as they are now (the scan page sums up anew after a removal).
        /// </summary>
        public AggregateInfo GetAggregateInfo()
        {
            var aggregateInfo = new AggregateInfo();
            var files = RootFileGroups.AllFileGroups.SelectMany(group => group.Files).ToList();
            aggregateInfo.CategoryInfos.Add(NewCategoryInfo(FileCategory.All, files));
            foreach (var same in files.GroupBy(file => file.FileCategory))
            {
                aggregateInfo.CategoryInfos.Add(NewCategoryInfo(same.Key, same.ToList()));
            }
            aggregateInfo.Sort();
            return aggregateInfo;
        }

        private static CategoryInfo NewCategoryInfo(FileCategory category, List<IScanFileInfo> files)
        {
            return new CategoryInfo
            {
                FileCategory = category,
                FileCount = (uint)files.Count,
                FileSize = (ulong)files.Sum(file => (decimal)file.Size)
            };
        }
    }
}
