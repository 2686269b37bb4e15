using System.Collections.Generic;
using System.Linq;
using DuplicateFileDeleter.Models.DiskModels;

namespace DuplicateFileDeleter.Helper.DiskHelper
{
    /// <summary>
    /// The flat list of every file the disk scan found, biggest first (the big-file list).
    /// </summary>
    public class DiskFileListBuilder
    {
        private static DiskFileListBuilder _instance;
        private readonly object _lock = new object();

        /// <summary>
        /// The one list the disk pages share.
        /// </summary>
        public static DiskFileListBuilder GetInstance()
        {
            return _instance ?? (_instance = new DiskFileListBuilder());
        }

        /// <summary>
        /// The files found, biggest first.
        /// </summary>
        public List<DiskFileSystemItem> AllFiles { get; private set; } = new List<DiskFileSystemItem>();

        /// <summary>
        /// Replaces the list with the files below the given items, biggest first.
        /// </summary>
        public void Build(IEnumerable<DiskFileSystemItem> roots)
        {
            var files = roots.SelectMany(r => r.IsDirectory ? r.GetFilesFromLoopFolder() : new List<DiskFileSystemItem> { r })
                .Where(f => !f.IsDirectory)
                .GroupBy(f => f.Id).Select(g => g.First())
                .OrderByDescending(f => f.Size)
                .ToList();
            lock (_lock)
            {
                AllFiles = files;
            }
        }

        /// <summary>
        /// Takes removed files out of the list.
        /// </summary>
        public void RemoveSizeCount(List<DiskFileSystemItem> files)
        {
            var ids = new HashSet<int>(files.Select(f => f.Id));
            lock (_lock)
            {
                AllFiles = AllFiles.Where(f => !ids.Contains(f.Id)).ToList();
            }
        }
    }
}
