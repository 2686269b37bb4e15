/*
 * Deletes one file per call as the Delete cleaner. A file without a root, or one whose root names
 * a known partition, goes to FileDeleter through the base Clean after IsReged is turned off. A
 * root that matches no partition is reported as failed, and no delete is tried.
 */
using DuplicateFileDeleter.Enums;
using DuplicateFileDeleter.Enums.Base;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Helper;
using DuplicateFileDeleter.Models.Base;
using System;
using System.Linq;

namespace DuplicateFileDeleter.BLL.FileClean
{
    public class FileDelete<T> : FileCleaner<T> where T : class, IFileInfoBase
    {
        #region 属性
        #region 属性

        public override CleanType CleanType { get; } = CleanType.Delete;

        #endregion
        /// <summary>
        /// 操作类型
        /// </summary>
        public override OperateType OperateType { get; } = OperateType.Delete;
        #endregion

        #region 方法

        #region 重写方法

        public override void ExcuteClean(T fileInfo)
        {
            // A null file returns before ProcessingFile is set, so nothing is reported for it.
            if (fileInfo == null)
            {
                return;
            }
            // Set before Clean or OperateFileRelease, since both report on ProcessingFile.
            ProcessingFile = fileInfo;
            /// 分区
            var root = fileInfo.GetFileRoot();
            if (string.IsNullOrWhiteSpace(root))
            {
                /// 本地时
                IsReged = false;
                // The CleanResult is not read here; the base Clean has already reported a Sucess
                // or Hold outcome.
                Clean(fileInfo);
                return;
            }
            /// 存在分区时
            var partition = FileDeleter.Partitions.Values.FirstOrDefault(i => i.PartitionName.ToLower() == root);
            // With no matching partition the file is logged and reported as failed.
            if (partition == null)
            {
                GetLog().Warn("cannot found");
                OperateFileRelease(false, "cannot found");

            }
            else
            {
                // IsReged stays false on this cleaner afterwards, because nothing here sets it
                // back.
                IsReged = false;
                Clean(fileInfo);
            }

        }
        #endregion

        #endregion
    }
}
