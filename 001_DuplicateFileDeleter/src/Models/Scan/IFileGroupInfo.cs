/*
 * Describes a group of files as a list-control group item that can be compared and sorted. It
 * holds the group's files, totals and selection counts, and links back to its Root.
 */
using DuplicateFileDeleter.Enums.DuplicateFile;
using System;
using System.Collections.Generic;
using TS.ControlLibV2.Interfaces;

namespace DuplicateFileDeleter.Models.Scan
{
    public interface IFileGroupInfo : IGroupItem, IComparable, System.Collections.IComparer
    {
        int Id { get; set; }

        DuplicateFileDeleter.Models.Scan.Interfaces.IRootFileGroups Root { get; }

        string FileName { get; set; }

        ulong Size { get; set; }

        uint FileCount { get; set; }

        uint SelectedCount { get; set; }

        ulong SelectedSize { get; set; }

        /// <summary>
        /// FirstItemSize is read-only, unlike the settable Size.
        /// </summary>
        ulong FirstItemSize { get; }

        System.Collections.ObjectModel.ObservableCollection<IScanFileInfo> Files { get; set; }

        void Update();

        void CheckAll(AutoSelectTypeModel status);
    }
}
