using DuplicateFileDeleter.Enums.Base;
using DuplicateFileDeleter.Enums.DuplicateFile;
using System;
using System.Collections.Generic;
using TS.ControlLibV2.Interfaces;

namespace DuplicateFileDeleter.Models.Scan
{
    /// <summary>
    /// A file within a duplicate group. ParentId equals the Id of its owning group.
    /// </summary>
    public interface IScanFileInfo : IFileInfo, IGroupSubItem, System.Collections.IComparer, System.IComparable
    {
        int Id { get; set; }
        string ParentId { get; set; }//父文件夹ID;和GroupInfo的Id是同一个
        /// <summary>
        /// The group that owns this file. It must agree with ParentId.
        /// </summary>
        FileGroupInfo OwnerGroup { get; set; }
        /// <summary>
        /// 一,特征码的HASH、Base64
        /// </summary>
        IFeatureCode FeatureCode { get; set; }

        bool IsRecently { get; set; }
        bool IsUnRecently { get; set; }
        /// <summary>
        /// Builds FeatureCode. Until then the file cannot be matched by content.
        /// </summary>
        void GeneraterFeatureCode(DuplicateFileDeleter.Enums.DuplicateFile.CodeType codeType);
        void WarningInfoChange(string newLanguageName);
        /// <summary>
        /// Returns whether cleaning with the given mode succeeded.
        /// </summary>
        bool Clean(CleanType cleanType);
        /// <summary>
        /// Set when the file or its folder is locked.
        /// </summary>
        bool FileDirLock { get; set; }
        /// <summary>
        /// Set by the name scan on a file whose name another file already has.
        /// </summary>
        bool IsExistFile { get; set; }
    }
}
