/*
 * Removes Dropbox files one at a time. OperateFile passes each file's id and path to the Dropbox
 * wrapper's RemoveFile, with false as the last argument. UpdateFileStatus then records the outcome
 * on the file and reports it through OperateFileRelease.
 */
using DuplicateFileDeleter.Models.Base;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Enums.Base;
using CYSAREX.HttpDrive.DropBox;

namespace DuplicateFileDeleter.BLL.FileClean
{
    public class DropboxFileRemove<T> : FileCleaner<T>
        where T : class, IFileInfoBase
    {
        #region 公有属性

        public override CleanType CleanType
        {
            get
            {
                return CleanType.DbFileRemove;
            }
        }
        public override OperateType OperateType
        {
            get
            {
                return OperateType.DbFileRemove;
            }
        }

        /// <summary>
        /// Reads as 0 whatever is assigned, because the setter discards its value.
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

        /// <summary>
        /// Number of files this cleaner has marked Deleted; only UpdateFileStatus changes it.
        /// </summary>
        private long _succeedCount = 0;
        #endregion

        #region 受保护方法
      
        protected override void OperateFile(T scanFile)
        {
            ProcessingFile = scanFile;
            // The Dropbox client refuses a permanent delete (only business accounts have one), so
            // the file stays and is reported as not removed.
            var removed = DropboxDriveWrapper.Instance.RemoveFile(scanFile.FileId, scanFile.FullPath, false);
            UpdateFileStatus(scanFile, removed ? FileStatus.Deleted : FileStatus.UnknowCleanFalidReson);
        }
        
        /// <summary>
        /// Writes the status onto the file and counts a success. It passes true to
        /// OperateFileRelease only for Deleted, along with the operation type's name;
        /// UnknowCleanFalidReson passes false.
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
