using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Models.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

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
        private static int _lastId;

        /// <summary>
        /// Tells apart items with the same path from different scans.
        /// </summary>
        public int Id { get; } = Interlocked.Increment(ref _lastId);

        /// <summary>
        /// A node that only groups others (such as all drives); its size counts through them.
        /// </summary>
        public bool IsGroup { get; set; }

        /// <summary>
        /// The files directly in this folder.
        /// </summary>
        public List<DiskFileSystemItem> ChildFiles => Children?.Where(c => !c.IsDirectory).ToList() ?? new List<DiskFileSystemItem>();

        /// <summary>
        /// The folders above this item, the topmost first.
        /// </summary>
        public List<DiskFileSystemItem> ParentsReverse
        {
            get
            {
                var parents = new List<DiskFileSystemItem>();
                for (var parent = Parent; parent != null; parent = parent.Parent)
                {
                    parents.Insert(0, parent);
                }
                return parents;
            }
        }

        public DiskFileSystemItem() { }

        /// <summary>
        /// Every file and folder below this item, at any depth.
        /// </summary>
        public List<DiskFileSystemItem> GetFilesFromLoopFolder()
        {
            var result = new List<DiskFileSystemItem>();
            var stack = new Stack<DiskFileSystemItem>();
            stack.Push(this);
            while (stack.Count > 0)
            {
                var item = stack.Pop();
                if (item.Children == null)
                {
                    continue;
                }
                foreach (var child in item.Children)
                {
                    result.Add(child);
                    stack.Push(child);
                }
            }
            return result;
        }

        /// <summary>
        /// Checks or unchecks this item with everything below it; a checked folder above it that
        /// now holds an unchecked file is unchecked, so cleaning takes only what is checked.
        /// </summary>
        public void SetFlag(bool? flag)
        {
            IsFlag = flag;
            foreach (var item in GetFilesFromLoopFolder())
            {
                item.IsFlag = flag;
            }
            foreach (var parent in ParentsReverse.Where(folder => (folder.IsFlag ?? false) &&
                         folder.GetFilesFromLoopFolder().Any(file => !file.IsDirectory && !(file.IsFlag ?? false))))
            {
                parent.IsFlag = false;
            }
        }

        /// <summary>
        /// Sets the size and file count of this folder and of every folder below it from the files
        /// they hold.
        /// </summary>
        public void SetTotalSize()
        {
            if (!IsDirectory)
            {
                return;
            }
            ulong size = 0;
            var count = 0;
            if (Children != null)
            {
                foreach (var child in Children)
                {
                    child.SetTotalSize();
                    size += child.Size;
                    count += child.IsDirectory ? child.TotalFileCount : 1;
                }
            }
            Size = size;
            TotalFileCount = count;
        }

        /// <summary>
        /// Drops every child below this node.
        /// </summary>
        public void Clear()
        {
            Children?.Clear();
            ChildrenLookup?.Clear();
        }

        /// <summary>
        /// Orders the children of this node and of every folder below it by size, biggest first.
        /// </summary>
        public void SortRecursive()
        {
            if (Children == null)
            {
                return;
            }
            Children.Sort((x, y) => y.Size.CompareTo(x.Size));
            foreach (var child in Children)
            {
                child.SortRecursive();
            }
        }
    }
}
