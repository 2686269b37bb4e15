/*
 * Extends the base file record with a name, category, dotted extension, modify time and file
 * attributes, plus two integer index properties.
 */
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Models.Base;
using System;

namespace DuplicateFileDeleter.Models.Scan
{
    /// <summary>
    /// Every implementer also carries FullPath, FileStatus, Size and FileId from IFileInfoBase.
    /// </summary>
    public interface IFileInfo : IFileInfoBase
    {
        /// <summary>
        /// 文件名称
        /// </summary>
        string FileName { get; set; }

        /// <summary>
        /// 媒体类型
        /// </summary>
        DuplicateFileDeleter.Enums.DuplicateFile.FileCategory FileCategory { get; set; }

        /// <summary>
        /// 扩展名,带点
        /// </summary>
        string FileExtension { get; set; }

        /// <summary>
        /// 文件修改时间
        /// </summary>
        DateTime ModifyTime { get; set; }

        /// <summary>
        /// 文件属性
        /// </summary>
        System.IO.FileAttributes FileAttributes { get; set; }
        int FilePathIndex { get; set; }
        int FileNameIndex { get; set; }
    }
}
