namespace DuplicateFileDeleter.Common.DiskPartition
{
    /// <summary>
    /// Unkown is 0, so a default value reads as unknown.
    /// </summary>
    public enum InterfaceType
    {
        /// <summary>
        /// 未知
        /// </summary>
        Unkown,
        /// <summary>
        /// IDE
        /// </summary>
        IDE,
        /// <summary>
        /// SCSI
        /// </summary>
        SCSI,
        /// <summary>
        /// USB
        /// </summary>
        USB
    }
}
