/*
 * Moves Dropbox files to the trash one at a time. OperateFile calls the same RemoveFile as
 * DropboxFileRemove, but with true as the last argument. UpdateFileStatus marks the file
 * MovedToRecycleBin or UnknowCleanFalidReson and reports it through OperateFileRelease.
 */
using DuplicateFileDeleter.Models.Base;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Enums.Base;
using CYSAREX.HttpDrive.DropBox;

namespace DuplicateFileDeleter.BLL.FileClean
{
    public class DropboxFileToTrash<T> : FileCleaner<T>
        where T : class, IFileInfoBase
    {
        #region 公有属性

        public override CleanType CleanType
        {
            get
            {
                return CleanType.DbMoveToTrash;
            }
        }
        public override OperateType OperateType
        {
            get
            {
                return OperateType.DbMoveToTrash;
            }
        }

        /// <summary>
        /// Always 0; any value set is ignored.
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
            // The true argument is the only difference from DropboxFileRemove's call, and the
            // wrapper's boolean result decides the status.
            var trashed = DropboxDriveWrapper.Instance.RemoveFile(scanFile.FileId, scanFile.FullPath, true);
            UpdateFileStatus(scanFile, trashed ? FileStatus.MovedToRecycleBin : FileStatus.UnknowCleanFalidReson);
        }

        /// <summary>
        /// Success here means MovedToRecycleBin, not Deleted, so both the counter and the flag
        /// passed to OperateFileRelease follow that status.
        /// </summary>
        private void UpdateFileStatus(T fileInfo, FileStatus status)
        {
            fileInfo.FileStatus = status;
            if (status == FileStatus.MovedToRecycleBin)
                _succeedCount++;
            OperateFileRelease(status == FileStatus.MovedToRecycleBin, OperateType.ToString());
        }
        #endregion
    }
}
