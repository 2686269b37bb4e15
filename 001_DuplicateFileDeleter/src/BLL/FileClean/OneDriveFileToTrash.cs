using DuplicateFileDeleter.Enums;
using DuplicateFileDeleter.Enums.Base;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Helper;
using DuplicateFileDeleter.Models.Base;
using DuplicateFileDeleter.Common.DiskPartition;
using System.Security.Principal;

namespace DuplicateFileDeleter.BLL.FileClean
{
    /// <summary>
    /// 移动到回收站
    /// </summary>
    public class OneDriveFileToTrash<T> : FileCleaner<T> where T : class, IFileInfoBase
    {
        #region 属性

        public override CleanType CleanType { get; }
        /// <summary>
        /// 操作类型
        /// </summary>
        public override OperateType OperateType { get; } = OperateType.OneDriveToTrash;

        public override long MaxCleanerCount { get; set; }

        public bool CanClear => true;
        #endregion

        #region 方法

        #region 重写方法       

        /// <summary>
        /// 操作文件
        /// </summary>
        protected override void OperateFile(T scanFile)
        {
        }

        #endregion

        #region 私有方法
        /// <summary>
        /// OnlyExist is reported as success with a not-exist message, and the file is passed to
        /// FileNotExist.
        /// </summary>
        private void RecordResult(T fileInfo, FileStatus status)
        {
            if (status == FileStatus.Success)
            {
                // On success a log entry is added to the file's LogManagers before the release is
                // reported.
                fileInfo.LogManagers.Add(new FileOperateLog() { Log = $"成功放入回收站", Status = LogStatus.Sucess });
                OperateFileRelease(true, OperateType.Text);
            }
            else if (status == FileStatus.OnlyExist)
            {
                OperateFileRelease(true, "文件不存在");
                FileNotExist(fileInfo);

            }
            else
            {
                OperateFileRelease(false, OperateType.Text);
            }
        }
        #endregion
        #endregion
    }
}
