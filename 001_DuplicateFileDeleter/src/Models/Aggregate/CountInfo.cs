namespace DuplicateFileDeleter.Models.Aggregate
{
    /// <summary>
    ///     总数统计
    /// </summary>
    public class CountInfo
    {
        /// <summary>
        ///     CountInfo
        /// </summary>
        public CountInfo(int fileCount, int topFileCount)
        {
            Count = fileCount;
            TopCount = topFileCount;
            Limited = 1000;
        }

        /// <summary>
        ///     总数
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        ///     上限
        /// </summary>
        public int Limited { get; set; }

        /// <summary>
        ///     可操作的重复文件数量
        /// </summary>
        public int TopCount { get; set; }
    }
}
