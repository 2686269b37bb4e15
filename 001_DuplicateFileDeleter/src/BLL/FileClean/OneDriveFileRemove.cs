/*
 * Removes OneDrive files through OneDriveWrapper.Instance. OperateFile sends the file id and the
 * bare file name. UpdateFileStatus marks the file Deleted or UnknowCleanFalidReson, counts
 * deletions and reports each result through OperateFileRelease.
 */
using DuplicateFileDeleter.Enums;
using DuplicateFileDeleter.Models.Base;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Enums.Base;
using CYSAREX.HttpDrive;

namespace DuplicateFileDeleter.BLL.FileClean
{
    public class OneDriveFileRemove<T> : FileCleaner<T>
        where T : class, IFileInfoBase
    {
        #region 公有属性

        public override CleanType CleanType
        {
            get
            {
                return CleanType.ODFileRemove;
            }
        }
        public override OperateType OperateType
        {
            get
            {
                return OperateType.ODFileRemove;
            }
        }

        /// <summary>
        /// Always returns 0, because the setter ignores what it is given.
        /// </summary>
        public override long MaxCleanerCount
        {
            get
            {
                return 0;
            }
            set
            {
                
            }
        }

        public bool CanClear
        {
            get
            {
                return true;
            }
        }
        #endregion
        #region 私有字段

        private long _succeedCount = 0;
        #endregion

        #region 受保护方法

        protected override void OperateFile(T scanFile)
        {
            ProcessingFile = scanFile;
            // Path.GetFileName strips the folders, so for "/Docs/a.txt" the wrapper receives
            // "a.txt", along with the id and true as the last argument.
            var removed = OneDriveWrapper.Instance.RemoveFile(scanFile.FileId, System.IO.Path.GetFileName(scanFile.FullPath), true);
            UpdateFileStatus(scanFile, removed ? FileStatus.Deleted : FileStatus.UnknowCleanFalidReson);
        }

        /// <summary>
        /// Only Deleted counts as success, both for _succeedCount and for the flag passed to
        /// OperateFileRelease.
        /// </summary>
        private void UpdateFileStatus(T fileInfo, FileStatus status)
        {
            fileInfo.FileStatus = status;
            if (status == FileStatus.Deleted)
                _succeedCount++;
            OperateFileRelease(status == FileStatus.Deleted, OperateType.ToString());
        }
        #endregion
    }
}
