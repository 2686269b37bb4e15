namespace DuplicateFileDeleter.Enums.Base
{
    /// <summary>
    /// GD, OD and Db members are the cloud drive variants of recycle and remove.
    /// </summary>
    public enum CleanType
    {
        MoveToRecycleBin,
        Delete,
        MoveToDirectory,
        GDMoveToTrash,
        GDFileRemove,
        ODMoveToTrash,
        ODFileRemove,
        DbMoveToTrash,
        DbFileRemove,
        /// <summary>
        /// Releasing cached scan data; CleanManager keeps at most 10000 records of it.
        /// </summary>
        CacheDelete
    }
}
