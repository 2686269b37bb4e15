using DuplicateFileDeleter.Models.Base;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Enums.Base;

namespace DuplicateFileDeleter.BLL.FileClean
{
    /// <summary>
    /// Sends files on cloud storage to that storage's trash rather than deleting them outright.
    /// </summary>
    public class DropboxFileToTrash<T> : FileCleaner<T>
        where T : class, IFileInfoBase
    {
        #region 公有属性

        public override CleanType CleanType
        {
            get
            {
                // new CleanType() is the enum's default (zero) value, and a fresh one is returned
                // on each read.
                return new CleanType();
            }
        }
        public override OperateType OperateType
        {
            get
            {
                return new OperateType();
            }
        }

        /// <summary>
        /// The getter always returns 0, and assigning a value has no effect.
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

        /// <summary>
        /// Always true, so callers that check it are never blocked.
        /// </summary>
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
        /// Counts the files this instance handled successfully.
        /// </summary>
        private long _succeedCount = 0;
        #endregion

        #region 受保护方法

        protected override void OperateFile(T scanFile)
        {
           
        }

        private void UpdateFileStatus(T fileInfo, FileStatus status)
        {
            
        }
        #endregion
    }
}
