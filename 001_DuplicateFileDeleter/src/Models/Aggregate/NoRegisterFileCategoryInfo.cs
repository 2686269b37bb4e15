using DuplicateFileDeleter.Enums.DuplicateFile;

namespace DuplicateFileDeleter.Models.Aggregate
{
    /// <summary>
    /// 类型统计（未抢先体验版）
    /// </summary>
    public class NoRegisterFileCategoryInfo
    {
        public NoRegisterFileCategoryInfo(long realFileSize, long realFileCount, long showFileSize, long showFileCount,
            FileCategory fileCategory)
        {
            RemainingSize = realFileSize - showFileSize;
            RemainingCount = realFileCount - showFileCount;
            ShowFileSize = showFileSize;
            ShowFileCount = showFileCount;
            FileType = fileCategory;
        }

        /// <summary>
        /// 剩余字节数
        /// </summary>
        public long RemainingSize { get; set; }

        /// <summary>
        /// 剩余数量
        /// </summary>
        public long RemainingCount { get; set; }

        /// <summary>
        /// 可操作的重复文件大小
        /// </summary>
        public long ShowFileSize { get; set; }

        /// <summary>
        /// 可操作的重复文件数量
        /// </summary>
        public long ShowFileCount { get; set; }

        /// <summary>
        /// 文件类别
        /// </summary>
        public FileCategory FileType { get; set; }
    }
}
