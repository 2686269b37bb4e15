using DuplicateFileDeleter.Enums;
using DuplicateFileDeleter.Enums.Base;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Helper;
using DuplicateFileDeleter.Models.Base;
using DuplicateFileDeleter.Common.DiskPartition;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DuplicateFileDeleter.BLL.Excute;
using System.Drawing;

namespace DuplicateFileDeleter.BLL.FileClean
{
    /// <summary>
    /// Base for cleaners that remove one scan result at a time; subclasses choose the CleanType and
    /// OperateType and implement ExcuteClean.
    /// </summary>
    public abstract class FileCleaner<T> : FileOperatorBase<T> where T : class, IFileInfoBase
    {
        #region 属性

        public virtual CleanType CleanType { get; }


        /// <summary>
        /// 分区文件夹大小
        /// </summary>
        protected Dictionary<string, PointF> _partitionRecycleBinSizes;

        #endregion

        /// <summary>
        /// 操作类型
        /// </summary>
        public override OperateType OperateType { get; }

        /// <summary>
        /// 是否强制模式
        /// </summary>
        public virtual bool IsReged { get; set; } = true;

        public virtual long MaxCleanerCount { get; set; } = 0;

        public bool CanClear => true;
        #region 构造函数

        public FileCleaner() : base()
        {
        }

        #endregion
        #region 方法

        #region 重写方法

        /// <summary>
        /// 启动后操作
        /// </summary>
        protected override void AfterStart()
        {
            // The map is built from every partition and then emptied, so it always starts empty
            // after start-up.
            _partitionRecycleBinSizes = FileDeleter.Partitions.ToDictionary(t => t.Key, t => t.Value.EmptyRootSize(t.Key));
            _partitionRecycleBinSizes.Clear();
        }

        /// <summary>
        /// 操作文件
        /// </summary>
        protected override void OperateFile(T scanFile)
        {
            GetLog().Warn("OperateFile");
        }

        /// <summary>
        /// 操作文件
        /// </summary>
        public virtual void ExcuteClean(T fileInfo)
        {
        }

        /// <summary>
        /// 清理文件
        /// </summary>
        protected CleanResult Clean(T fileInfo)
        {
            // Only Sucess counts as a cleaned file; any other result, Hold included, comes back as
            // CleanResult.Fail.
            var result = FileDeleter.Instance.Clean(fileInfo, CleanType, IsReged);
            switch (result.Result)
            {
                case FileOperationResultType.Sucess:
                    OperateFileRelease(true, CleanType.Text);
                    break;
                // Hold is reported as a failed release; results other than Sucess and Hold report
                // nothing here.
                case FileOperationResultType.Hold:
                    OperateFileRelease(false, CleanType.Text);
                    break;
            }
            return result.Result == FileOperationResultType.Sucess ? CleanResult.Sucess : CleanResult.Fail;
        }

        #endregion

        #endregion
    }
}
