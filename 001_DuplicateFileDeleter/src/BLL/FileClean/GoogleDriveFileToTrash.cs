/*
 * Moves Google Drive files to the Drive trash by id through GoogleAuthChecker.Client.TrashFile.
 * Each result becomes MovedToRecycleBin or UnknowCleanFalidReson on the file, and UpdateFileStatus
 * counts successes and reports them through OperateFileRelease.
 */
using DuplicateFileDeleter.Models.Base;
using DuplicateFileDeleter.Enums;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Enums.Base;
using DuplicateFileApi;

namespace DuplicateFileDeleter.BLL.FileClean
{
    public class GoogleDriveFileToTrash<T> : FileCleaner<T>
        where T : class, IFileInfoBase
    {
        #region 公有属性
        public override CleanType CleanType
        {
            get
            {
                return CleanType.GDMoveToTrash;
            }
        }
        public override OperateType OperateType
        {
            get
            {
                return OperateType.GDMoveToTrash;
            }
        }

        /// <summary>
        /// Fixed at 0, because the empty setter drops assignments.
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
        /// Incremented once for each file that reaches MovedToRecycleBin.
        /// </summary>
        private long _succeedCount = 0;
        #endregion

        #region 受保护方法
        protected override void OperateFile(T scanFile)
        {
            ProcessingFile = scanFile;
            // A false return from TrashFile carries no reason, so the file gets the generic
            // UnknowCleanFalidReson status.
            var trashed = GoogleAuthChecker.Client.TrashFile(scanFile.FileId);
            UpdateFileStatus(scanFile, trashed ? FileStatus.MovedToRecycleBin : FileStatus.UnknowCleanFalidReson);
        }

        /// <summary>
        /// The flag handed to OperateFileRelease is true only when the file was moved to the trash.
        /// </summary>
        private void UpdateFileStatus(T scanFile, FileStatus status)
        {
            scanFile.FileStatus = status;
            if (status == FileStatus.MovedToRecycleBin)
                _succeedCount++;
            OperateFileRelease(status == FileStatus.MovedToRecycleBin, OperateType.ToString());
        }
        #endregion
    }
}
