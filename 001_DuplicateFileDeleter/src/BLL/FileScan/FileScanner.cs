using DuplicateFileDeleter.BLL.Ex;
using DuplicateFileDeleter.BLL.Excute;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Models;
using DuplicateFileDeleter.Models.Scan;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using FileCategory = DuplicateFileDeleter.Enums.DuplicateFile.FileCategory;
using OperateType = DuplicateFileDeleter.Enums.DuplicateFile.OperateType;
using ScanType = DuplicateFileDeleter.Enums.DuplicateFile.ScanType;

namespace DuplicateFileDeleter.BLL.FileScan
{
    /// <summary>
    /// 文件Scanner
    /// </summary>
    public abstract class FileScanner : FileOperatorBase<IScanFileInfo>
    {
        #region 字段

        /// <summary>
        /// Keyed by folder path with an ordinal case-insensitive comparer, so two paths that differ
        /// only in letter case count as one folder and keep a single entry. The concurrent
        /// dictionary lets several scanning threads add and look up folders without an outside
        /// lock.
        /// </summary>
        protected ConcurrentDictionary<string, bool> _cacheFolders = new ConcurrentDictionary<string, bool>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// 缓存文件对象
        /// </summary>
        protected ConcurrentBag<IScanFileInfo> _cacheFiles = new ConcurrentBag<IScanFileInfo>();

        /// <summary>
        /// Files found so far per category (count, size); guarded by _lockObj.
        /// </summary>
        protected readonly Dictionary<FileCategory, ScanUpdateItemInfo> _categoryInfos = new Dictionary<FileCategory, ScanUpdateItemInfo>();
        #endregion

        #region 属性

        /// <summary>
        /// 扫描方式
        /// </summary>
        public virtual ScanType ScanType { get; }

        /// <summary>
        /// 文件操作类型
        /// </summary>
        public override OperateType OperateType { get; }

        /// <summary>
        /// 查找耗时计数
        /// </summary>
        protected Stopwatch _stopwatch;

        /// <summary>
        /// The categories to scan besides those ScanParameter allows (e.g. only media); All by default.
        /// </summary>
        public FileCategory ScanCategory { get; set; } = FileCategory.All;

        #endregion
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        protected FileScanner() : base()
        {
        }

        /// <summary>
        /// 启动后
        /// </summary>
        protected override void AfterStart()
        {
            _stopwatch = Stopwatch.StartNew();
            Task.Run(() => ScanTargetDirs()).ContinueWith(OperatorTask_Completed);
        }

        /// <summary>
        /// 目标目录列表
        /// </summary>
        public virtual List<string> TargetDirs { get; set; }
        #endregion


        #region 方法
        /// <summary>
        /// 遍历目标目录
        /// </summary>
        protected void ScanTargetDirs()
        {
            ScanFolders(TargetDirs ?? new List<string>());
        }

        /// <summary>
        /// 遍历目标目录下的所有目录
        /// </summary>
        /// <param name="dirs"></param>

        protected virtual void ScanFolders(List<string> dirs)
        {
            foreach (var dir in dirs)
            {
                if (NeedStop)
                    break;
                ScanFolder(dir);
            }
        }

        /// <summary>
        /// 查找重复文件: the folder and its sub-folders, skipping the excluded ones and those seen
        /// before; folders that cannot be read (or do not exist) go to the error list.
        /// </summary>
        protected void ScanFolder(string folderPath)
        {
            var parameter = ScanParameter.GetInstance();
            var folders = new Stack<string>();
            folders.Push(folderPath);
            while (folders.Count > 0 && !NeedStop)
            {
                var path = folders.Pop();
                if (IsExceptFolder(path) || !_cacheFolders.TryAdd(path, true))
                    continue;
                if (!CanEnumerate(path))
                {
                    ToUpdateErrorPath(path);
                    continue;
                }
                var files = new List<IScanFileInfo>();
                try
                {
                    var dir = new DirectoryInfo(path);
                    foreach (var file in dir.EnumerateFiles())
                    {
                        if (IsScanFile(file, parameter))
                            files.Add(new ScanFileInfo(file));
                    }
                    foreach (var subDir in dir.EnumerateDirectories())
                    {
                        if (!IsSkippedAttributes(subDir.Attributes, parameter) && (subDir.Attributes & FileAttributes.ReparsePoint) == 0)
                            folders.Push(subDir.FullName);
                    }
                }
                catch (Exception)
                {
                    ToUpdateErrorPath(path);
                }
                if (files.Count > 0)
                {
                    AddCategoryCounts(files);
                    AddOperateFiles(files);
                }
            }
        }

        /// <summary>
        /// The zero-byte, hidden, system and category options of ScanParameter, and ScanCategory.
        /// </summary>
        private bool IsScanFile(FileInfo file, ScanParameter parameter)
        {
            if (parameter.NotScanZeroByteFile && file.Length == 0)
                return false;
            if (IsSkippedAttributes(file.Attributes, parameter))
                return false;
            var categories = parameter.ExtensionCategory.Count == 0 ? FileCategory.All
                : (FileCategory)parameter.ExtensionCategory.Aggregate(0, (all, category) => all | category);
            return (categories & ScanCategory & file.Extension.GetFileCategory()) != 0;
        }

        private static bool IsSkippedAttributes(FileAttributes attributes, ScanParameter parameter)
        {
            return (parameter.NotScanHiddenFile && (attributes & FileAttributes.Hidden) != 0)
                || (parameter.NotScanSystemFile && (attributes & FileAttributes.System) != 0);
        }

        /// <summary>
        /// A folder in Scan.ExceptFolderName or below one; read from a copy, as the dialogs refill the
        /// list on the UI thread while a walk runs.
        /// </summary>
        private static bool IsExceptFolder(string path)
        {
            return Scan.ExceptFolderName.ToArray().Where(except => !string.IsNullOrEmpty(except)).Any(except =>
            {
                var folder = except.TrimEnd('\\', '/');
                return path.Equals(folder, StringComparison.OrdinalIgnoreCase)
                    || path.StartsWith(folder + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
            });
        }

        protected void AddCategoryCounts(List<IScanFileInfo> files)
        {
            lock (_lockObj)
            {
                foreach (var file in files)
                {
                    if (!_categoryInfos.TryGetValue(file.FileCategory, out var info))
                    {
                        info = new ScanUpdateItemInfo { Category = file.FileCategory };
                        _categoryInfos.Add(file.FileCategory, info);
                    }
                    info.AllCount++;
                    info.AllSize += file.Size;
                }
            }
        }

        /// <summary>
        /// A cloud file's code: the content hash its drive gives. A file the drive gives none for
        /// (a Google Doc, a shortcut) is left out of the scan, as the OneDrive client does.
        /// </summary>
        protected static IFeatureCode DriveCode(string hash)
        {
            return new FeatureCode { Code = hash, CodeType = DuplicateFileDeleter.Enums.DuplicateFile.CodeType.GoogleDriver };
        }

        /// <summary>
        /// Copies of the per-category counts of the files found so far.
        /// </summary>
        public List<ScanUpdateItemInfo> GetCategoryInfos()
        {
            lock (_lockObj)
            {
                return _categoryInfos.Values.Select(info => new ScanUpdateItemInfo { Category = info.Category, AllCount = info.AllCount, AllSize = info.AllSize }).ToList();
            }
        }

        /// <summary>
        /// Name scan: both files of an equal name go on to the next step (the stored one only the
        /// first time); the later file replaces the stored entry.
        /// </summary>
        protected IScanFileInfo DeleteFileWhenFileNameEqualBase(IScanFileInfo newFile, IScanFileInfo storedFile)
        {
            if (!storedFile.IsExistFile)
            {
                storedFile.IsExistFile = true;
                ToUpdateFile(storedFile);
            }
            ToUpdateFile(newFile);
            return newFile;
        }

        /// <summary>
        /// 完成准备
        /// </summary>
        /// <param name="path"></param>
        private void OnEndPrepare(string path)
        {

        }



        /// <summary>
        /// 开始准备
        /// </summary>
        /// <param name="path"></param>
        private void OnStartPrepare(string path)
        {

        }



        /// <summary>
        /// 检查是否可枚举
        /// </summary>
        /// <param name="path"></param>
        private bool CanEnumerate(string path)
        {
            try
            {
                using (var entries = Directory.EnumerateFileSystemEntries(path).GetEnumerator())
                {
                    entries.MoveNext();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 清空
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            _cacheFolders.Clear();
            _cacheFiles.Clear();
            lock (_lockObj)
            {
                _categoryInfos.Clear();
            }
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }
        #endregion
        #region 事件

        /// <summary>
        /// 准备完成
        /// </summary>
        private void FileOperator_FilesOperated()
        {
            _stopwatch?.Stop();
            EndAddOperateFiles();
        }


        /// <summary>
        /// 任务完成
        /// </summary>
        /// <param name="task"></param>
        private void OperatorTask_Completed(Task task)
        {
            // Also after a failed walk: the worker then ends with the files it has.
            FileOperator_FilesOperated();
        }
        #endregion

    }
}
