using DuplicateFileDeleter.Models.Base;

namespace DuplicateFileDeleter.BLL.FileOperator
{
    /// <summary>
    /// 查找更新信息
    /// </summary>
    public class OperatorUpdateInfo<T> where T : class, IFileInfoBase
    {
        #region 属性
        /// <summary>
        /// 文件总数
        /// </summary>
        public long AllCount { get; set; } = 0;

        /// <summary>
        /// 查找文件数
        /// </summary>
        public long OperatorCount { get; set; } = 0;

        /// <summary>
        /// 新操作的文件数
        /// </summary>
        public long NewOperateCount { get; set; } = 0;

        /// <summary>
        /// 查找文件的大小
        /// </summary>
        public ulong OperatorSize { get; set; } = 0;


        /// <summary>
        /// 当前正在查找的文件
        /// </summary>
        public T CurrentOperatorFile { get; set; }

        /// <summary>
        /// The path of the current file.
        /// </summary>
        public string Info => CurrentOperatorFile?.FullPath;

        #endregion
    }
}
