namespace DuplicateFileDeleter.BLL
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using DuplicateFileDeleter.BLL.Factory;
    using DuplicateFileDeleter.BLL.FileClean;
    using DuplicateFileDeleter.Enums.Base;
    using DuplicateFileDeleter.Enums.DuplicateFile;

    /// <summary>
    /// Starting a removal, and its statistic.
    /// </summary>
    public partial class CleanManager<T>
    {
        /// <summary>
        /// The files the last removal removed.
        /// </summary>
        public List<T> CleanedFiles { get; private set; } = new List<T>();

        /// <summary>
        /// The bytes the last removal freed.
        /// </summary>
        public ulong CleanedSize { get; private set; }

        /// <summary>
        /// The paths the last removal could not handle.
        /// </summary>
        public List<string> ErrorPaths { get; private set; } = new List<string>();

        /// <summary>
        /// The time the last removal took.
        /// </summary>
        public TimeSpan CleanTime => _scanStopwatch?.Elapsed ?? TimeSpan.Zero;

        /// <summary>
        /// Removes the files in the background with the cleaner of the clean type (moveToPath: the
        /// folder MoveToDirectory moves them into); UpdateInfo reports the progress, CleanFinished
        /// the end.
        /// </summary>
        public void Clean(CleanType cleanType, List<T> files, string moveToPath = null)
        {
            // The last run ends, and its handlers go, before the cleaner changes.
            _cleaner.Wait();
            Dispose();
            _cleaner = FileCleanerFactory<T>.Create(cleanType);
            if (_cleaner is FileMoveDire<T> moveDire)
                moveDire.MoveToPath = moveToPath;
            CleanFileInfos = new List<T>();
            _currentPercent = 0;
            Start();
            _cleaner.Clear();
            _cleaner.Start();
            _cleaner.AddOperateFiles(files);
            _cleaner.EndAddOperateFiles();
        }

        /// <summary>
        /// Counts the files removed (Deleted, MovedToRecycleBin) and their bytes, takes the paths
        /// that failed, and gives the statistic as text.
        /// </summary>
        private string SetStatisticsResult()
        {
            CleanedFiles = CleanFileInfos.Where(f => f.FileStatus == FileStatus.Deleted || f.FileStatus == FileStatus.MovedToRecycleBin).ToList();
            CleanedSize = (ulong)CleanedFiles.Sum(f => (decimal)f.Size);
            ErrorPaths = new List<string>(_cleaner._errorFolders);
            return string.Format(Resources.Strings.CleanStatistics, CleanedFiles.Count, CleanedSize, ErrorPaths.Count);
        }
    }
}
