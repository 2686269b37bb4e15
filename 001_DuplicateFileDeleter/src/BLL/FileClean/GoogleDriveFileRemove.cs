/*
 * Permanently deletes Google Drive files by id. OperateFile calls DeleteFile on the client held by
 * GoogleAuthChecker.Client. UpdateFileStatus marks the file Deleted or UnknowCleanFalidReson,
 * counts successes and reports the result through OperateFileRelease.
 */
using DuplicateFileDeleter.Enums;
using DuplicateFileDeleter.Models.Base;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Enums.Base;
using DuplicateFileApi;

namespace DuplicateFileDeleter.BLL.FileClean
{
    public class GoogleDriveFileRemove<T> : FileCleaner<T>
        where T : class, IFileInfoBase
    {
        #region 公有属性

        public override CleanType CleanType
        {
            get
            {
                return CleanType.GDFileRemove;
            }
        }

        public override OperateType OperateType
        {
            get
            {
                return OperateType.GDFileRemove;
            }
        }

        /// <summary>
        /// Returns 0 regardless of any value assigned to it.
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
            // Only FileId is sent and FullPath is not used, so the id alone must identify the file
            // on Drive.
            var removed = GoogleAuthChecker.Client.DeleteFile(scanFile.FileId);
            UpdateFileStatus(scanFile, removed ? FileStatus.Deleted : FileStatus.UnknowCleanFalidReson);
        }

        /// <summary>
        /// OperateFileRelease receives true only for Deleted, together with the operation type's
        /// name as text.
        /// </summary>
        private void UpdateFileStatus(T fileInfo,FileStatus status)
        {
            fileInfo.FileStatus = status;
            if (status == FileStatus.Deleted)
                _succeedCount++;
            OperateFileRelease(status == FileStatus.Deleted, OperateType.ToString());
        }
        #endregion
    }
}
