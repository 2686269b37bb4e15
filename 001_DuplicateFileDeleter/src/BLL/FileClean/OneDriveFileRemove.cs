using DuplicateFileDeleter.Enums;
using DuplicateFileDeleter.Models.Base;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Enums.Base;

namespace DuplicateFileDeleter.BLL.FileClean
{
    /// <summary>
    /// Removes files from cloud storage permanently, with no trash step.
    /// </summary>
    public class OneDriveFileRemove<T> : FileCleaner<T>
        where T : class, IFileInfoBase
    {
        #region 公有属性

        public override CleanType CleanType
        {
            get
            {
                // A fresh default CleanType value is returned each time.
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
        /// The getter is 0 in every case, and setting the property changes nothing.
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
        /// Always true, whatever this instance has done.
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
        /// Per-instance count of successful removals, starting at 0.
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
