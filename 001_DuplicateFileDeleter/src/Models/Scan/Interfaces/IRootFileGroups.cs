/*
 * Holds every file group and the filtered subset shown, along with category filters, selection
 * totals, and group, file and size counts. Update, UpdateExpand, Clear and CheckAll act on the
 * whole set.
 */
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Models.Scan.Interfaces;
using System.Collections.Concurrent;
using System.Collections.Generic;
using TS.ControlLibV2.Extends;

namespace DuplicateFileDeleter.Models.Scan.Interfaces
{
    public interface IRootFileGroups
    {
        //所有被分组的文件
        ConcurrentBag<FileGroupInfo> AllFileGroups { get; set; }
        //过滤后的文件
        BindableCollection<FileGroupInfo> FileGroups { get; set; }
        List<DuplicateFileDeleter.Enums.DuplicateFile.FileCategory> FilterCategorys { get; set; }

        /// <summary>
        /// Counts and sizes are unsigned 64-bit, so totals above 4 GB fit.
        /// </summary>
        ulong SelectedCount { get; set; }

        ulong SelectSize { get; set; }

        ulong AllGroupCount { get; set; }

        ulong AllFileCount { get; set; }
        /// <summary>
        /// 文件总大小
        /// </summary>
        ulong TotalSize { get; set; }

        void Update();

        void UpdateExpand();

        void Clear();
        void CheckAll(AutoSelectTypeModel status);
    }
}
