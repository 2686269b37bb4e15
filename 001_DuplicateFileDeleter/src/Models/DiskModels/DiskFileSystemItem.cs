using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Models.Base;
using System;
using System.Collections.Generic;

namespace DuplicateFileDeleter.Models.DiskModels
{
    /// <summary>
    /// Tree node for one scanned file or folder. Parent points back up, so Parent and Children form
    /// a cycle that a serializer following both links would loop on.
    /// </summary>
    public class DiskFileSystemItem : IDiskFile, IFileInfoBase
    {
        public string Name { get; set; }
        public string FullPath { get; set; }
        public FileStatus FileStatus { get; set; }
        public bool IsDirectory { get; set; }
        public ulong Size { get; set; }
        public string FileId { get; set; }
        public DateTime? LastModifiedTime { get; set; }
        public int TotalFileCount { get; set; } = 0;
        public bool IsSystem { get; set; }
        public bool? IsFlag { get; set; }
        public FileCategory FileCategory { get; set; } = FileCategory.Video;

        public List<DiskFileSystemItem> Children { get; set; }
        public DiskFileSystemItem Parent { get; set; }
        /// <summary>
        /// A field excluded from formatter serialization, so it is null after such a round trip and
        /// must be rebuilt from Children.
        /// </summary>
        [NonSerialized]
        public Dictionary<string, DiskFileSystemItem> ChildrenLookup;
        public DiskFileSystemItem() { }
    }
}
