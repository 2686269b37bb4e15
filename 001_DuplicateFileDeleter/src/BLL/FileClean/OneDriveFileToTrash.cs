/*
 * Trashes files through OneDriveWrapper instead of FileDeleter. OperateFile is overridden
 * directly, so ExcuteClean is not used, and the boolean from RemoveFile becomes a FileStatus that
 * RecordResult reports through OperateFileRelease.
 */
using DuplicateFileDeleter.Enums;
using DuplicateFileDeleter.Enums.Base;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Helper;
using DuplicateFileDeleter.Models.Base;
using DuplicateFileDeleter.Common.DiskPartition;
using System.Security.Principal;
using CYSAREX.HttpDrive;

namespace DuplicateFileDeleter.BLL.FileClean
{
    /// <summary>
    /// 移动到回收站
    /// </summary>
    public class OneDriveFileToTrash<T> : FileCleaner<T> where T : class, IFileInfoBase
    {
        #region 属性

        public override CleanType CleanType { get; } = CleanType.ODMoveToTrash;
        /// <summary>
        /// 操作类型
        /// </summary>
        public override OperateType OperateType { get; } = OperateType.ODMoveToTrash;

        /// <summary>
        /// Overrides the base setting, which also starts at 0.
        /// </summary>
        public override long MaxCleanerCount { get; set; }

        /// <summary>
        /// Hides the base CanClear; both return true.
        /// </summary>
        public bool CanClear => true;
        #endregion

        #region 方法

        #region 重写方法       

        /// <summary>
        /// 操作文件
        /// </summary>
        protected override void OperateFile(T scanFile)
        {
            // Set first so that OperateFileRelease reports on this file.
            ProcessingFile = scanFile;
            var trashed = OneDriveWrapper.Instance.RemoveFile(scanFile.FileId, System.IO.Path.GetFileName(scanFile.FullPath), false);
            // True maps to MovedToRecycleBin and false to UnknowCleanFalidReson, which
            // RecordResult reports as a failure.
            RecordResult(scanFile, trashed ? FileStatus.MovedToRecycleBin : FileStatus.UnknowCleanFalidReson);
        }

        #endregion

        #region 私有方法
        /// <summary>
        /// FileNotExist is reported as success with a not-exist message, and the file keeps that
        /// status.
        /// </summary>
        private void RecordResult(T fileInfo, FileStatus status)
        {
            if (status == FileStatus.MovedToRecycleBin)
            {
                // On success the file's status records it before the release is reported.
                fileInfo.FileStatus = status;
                OperateFileRelease(true, OperateType.ToString());
            }
            else if (status == FileStatus.FileNotExist)
            {
                // The status is assigned after the release because OperateFileRelease(true) sets
                // FileStatus to Deleted whenever OperateType is not MoveToRecycleBin, as with
                // ODMoveToTrash here.
                OperateFileRelease(true, "文件不存在");
                fileInfo.FileStatus = status;

            }
            else
            {
                OperateFileRelease(false, OperateType.ToString());
            }
        }
        #endregion
        #endregion
    }
}
