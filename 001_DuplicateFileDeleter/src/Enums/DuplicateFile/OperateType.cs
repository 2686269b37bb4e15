/*
 * Enumerates comparison modes and removal actions, and each cloud service entry is followed by its
 * move-to-trash and remove entries.
 */
namespace DuplicateFileDeleter.Enums.DuplicateFile
{
    public enum OperateType
    {
        Size,
        FileName,
        Low,
        WholeFile,
        Delete,
        MoveToRecycleBin,
        MoveToDirectory,
        GoogleDriver,
        GDMoveToTrash,
        GDFileRemove,
        OneDrive,
        ODMoveToTrash,
        ODFileRemove,
        Dropbox,
        DbMoveToTrash,
        DbFileRemove,
    }
}
