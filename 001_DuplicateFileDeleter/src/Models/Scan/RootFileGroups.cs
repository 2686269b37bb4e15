using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using DuplicateFileDeleter.BLL.Ex;
using DuplicateFileDeleter.Common.Bases;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Models.Scan.Interfaces;
using TS.ControlLibV2.Extends;

namespace DuplicateFileDeleter.Models.Scan
{
    /// <summary>
    /// Every duplicate group of a scan (AllFileGroups), the ones the results list shows (FileGroups:
    /// the groups of the categories in FilterCategorys, largest first) and the totals.
    /// </summary>
    public class RootFileGroups : NotifyPropertyChanged, IRootFileGroups
    {
        private int _lastGroupId;
        private int _lastFileId;

        public ConcurrentBag<FileGroupInfo> AllFileGroups { get; set; } = new ConcurrentBag<FileGroupInfo>();

        public BindableCollection<FileGroupInfo> FileGroups { get; set; } = new BindableCollection<FileGroupInfo>();

        /// <summary>
        /// Empty shows every group.
        /// </summary>
        public List<DuplicateFileDeleter.Enums.DuplicateFile.FileCategory> FilterCategorys { get; set; } = new List<DuplicateFileDeleter.Enums.DuplicateFile.FileCategory>();

        public ulong SelectedCount { get; set; }

        public ulong SelectSize { get; set; }

        public ulong AllGroupCount { get; set; }

        public ulong AllFileCount { get; set; }

        public ulong TotalSize { get; set; }

        /// <summary>
        /// Makes one group of each set of two or more files with the same key.
        /// </summary>
        public void AddFiles(IEnumerable<IScanFileInfo> files, Func<IScanFileInfo, string> keyOf)
        {
            // Keys held by a single file make no group. Ids keep counting across calls and Clear
            // does not reset them, so they stay unique within this object.
            foreach (var same in files.GroupBy(keyOf).Where(g => g.Count() > 1))
            {
                var group = new FileGroupInfo(this, ++_lastGroupId);
                foreach (var file in same)
                {
                    file.Id = ++_lastFileId;
                    file.OwnerGroup = group;
                    group.Files.Add(file);
                }
                // The group takes the first file's name.
                group.FileName = group.Files[0].FileName;
                group.Update();
                AllFileGroups.Add(group);
            }
        }

        public List<IFileGroupInfo> GetFileGroups()
        {
            return AllFileGroups.Cast<IFileGroupInfo>().ToList();
        }

        /// <summary>
        /// The files checked for removal.
        /// </summary>
        public List<IScanFileInfo> GetSelectedFiles()
        {
            // Looks at every group, including the ones the category filter hides from FileGroups.
            return AllFileGroups.SelectMany(g => g.Files).Where(f => f.FileStatus == DuplicateFileDeleter.Enums.DuplicateFile.FileStatus.Delete).ToList();
        }

        public void Update()
        {
            AllGroupCount = (ulong)AllFileGroups.Count;
            AllFileCount = (ulong)AllFileGroups.Sum(g => (long)g.FileCount);
            // Sum has no ulong overload. Summing as decimal holds any ulong total, and the cast
            // back throws OverflowException if the total passes ulong.MaxValue.
            TotalSize = (ulong)AllFileGroups.Sum(g => (decimal)g.Size);
            var selected = GetSelectedFiles();
            SelectedCount = (ulong)selected.Count;
            SelectSize = (ulong)selected.Sum(f => (decimal)f.Size);
            // An empty property name is the usual signal that every property changed, so bindings
            // reread all the totals.
            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Fills FileGroups anew from AllFileGroups and FilterCategorys.
        /// </summary>
        public void UpdateExpand()
        {
            FileGroups.Clear();
            // ConcurrentBag keeps no order, so Id breaks ties between equal sizes and keeps the
            // list order stable.
            foreach (var group in AllFileGroups.OrderByDescending(g => g.Size).ThenBy(g => g.Id))
            {
                // The first file's category stands for the group and is tested bit by bit.
                // AddFiles gives every group at least two files.
                if (FilterCategorys.Count == 0 || FilterCategorys.Any(c => (c & group.Files[0].FileCategory) != 0))
                {
                    FileGroups.Add(group);
                }
            }
            Update();
        }

        public void Clear()
        {
            AllFileGroups.Clear();
            FileGroups.Clear();
            Update();
        }

        public void CheckAll(AutoSelectTypeModel status)
        {
            foreach (var group in AllFileGroups)
            {
                group.CheckAll(status);
            }
            Update();
        }
    }
}
