namespace DuplicateFileDeleter.Common.DiskPartition
{
    /// <summary>
    /// Unkown is 0, so an unset value reads as unknown rather than as a fixed disk.
    /// </summary>
    public enum MediaType
    {
        /// <summary>
        /// 未知
        /// </summary>
        Unkown,
        /// <summary>
        /// 本地硬盘/SSD/RAID
        /// </summary>
        Fixed,
        /// <summary>
        /// 闪存/软盘
        /// </summary>
        Removable,
        /// <summary>
        /// 外接盘符：移动硬盘/U盘
        /// </summary>
        External
    }
}
