using DuplicateFileDeleter.Enums;
using DuplicateFileDeleter.Enums.Base;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Helper;
using DuplicateFileDeleter.Models.Base;
using DuplicateFileDeleter.Common.DiskPartition;
using System;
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

        /// <summary>
        /// The file being cleaned; OperateFileRelease reports on it.
        /// </summary>
        protected T ProcessingFile { get; set; }

        public string ProcessingPath => ProcessingFile?.FullPath;

        /// <summary>
        /// The cleaners' settings.
        /// </summary>
        protected CleanerConfig config { get; } = new CleanerConfig();

        /// <summary>
        /// Raised for each file once it is handled (OperateFileRelease): its path and the file.
        /// </summary>
        public event Action<OperateType, List<string>, IFileInfoBase> FinishCleanFile;

        /// <summary>
        /// Raised when the run has ended.
        /// </summary>
        public event Action FinishOperation;
        #region 构造函数

        public FileCleaner() : base()
        {
            OperateFinished += (operateType, errorPaths, lastFile) => FinishOperation?.Invoke();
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
            ExcuteClean(scanFile);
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
            // CleanResult.Faild.
            var result = FileDeleter.Instance.Clean(fileInfo, CleanType, IsReged);
            switch (result.Result)
            {
                case FileOperationResultType.Sucess:
                    OperateFileRelease(true, CleanType.ToString());
                    break;
                // Hold is reported as a failed release; results other than Sucess and Hold report
                // nothing here.
                case FileOperationResultType.Hold:
                    OperateFileRelease(false, CleanType.ToString());
                    break;
            }
            return result.Result == FileOperationResultType.Sucess ? CleanResult.Success : CleanResult.Faild;
        }

        /// <summary>
        /// Reports how the file being cleaned came out: a removed file takes the status of its
        /// removal, a failed one joins the error paths; FinishCleanFile then carries it.
        /// </summary>
        protected void OperateFileRelease(bool ok, string text)
        {
            T file = ProcessingFile;
            if (ok)
                file.FileStatus = OperateType == OperateType.MoveToRecycleBin ? FileStatus.MovedToRecycleBin : FileStatus.Deleted;
            else
                ToUpdateErrorPath(file.FullPath);
            GetLog().Info("{0} {1}: {2}", text, ok, file.FullPath);
            FinishCleanFile?.Invoke(OperateType, new List<string> { file.FullPath }, file);
        }

        protected NLog.Logger GetLog()
        {
            return NLog.LogManager.GetLogger(GetType().Name);
        }

        #endregion

        #endregion

        /// <summary>
        /// The cleaners' settings.
        /// </summary>
        public class CleanerConfig
        {
            /// <summary>
            /// Handed to the shell helper with each file moved to the recycle bin.
            /// </summary>
            public string CleanFileSuffix { get; set; } = string.Empty;
        }
    }
}
