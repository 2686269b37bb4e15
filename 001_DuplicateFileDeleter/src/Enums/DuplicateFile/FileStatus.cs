namespace DuplicateFileDeleter.Enums.DuplicateFile
{
    /// <summary>
    /// 文件状态
    /// </summary>
    public enum FileStatus
    {
        /// <summary>
        /// 可用
        /// </summary>
        Normal,
        /// <summary>
        /// 已删除
        /// </summary>
        Deleted,
        /// <summary>
        /// 移入回收站
        /// </summary>
        MovedToRecycleBin,

        /// <summary>
        /// From here on every member is a reason an item could not be removed.
        /// </summary>
        AccessDenied,
        PathInvalid,
        FileNotExist,
        FileUsing,
        RecycleBinSizeNotEnough,
        DirSizeNotEnough,
        LocationCannotDeleted,
        UnknowCleanFalidReson,
        GoogleDriveNoAuth,

        /// <summary>
        /// 网络不可用
        /// </summary>
        GoogleDriveNoNet,

        /// <summary>
        /// Selection states of a scanned file: kept (not checked), frozen (never changes again),
        /// not deletable (check box cleared), checked for removal.
        /// </summary>
        Recommend,
        None,
        Forbid,
        Delete
    }
}
