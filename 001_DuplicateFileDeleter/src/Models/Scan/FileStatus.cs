/*
 * Lists a file's state: untouched, deleted, moved to the recycle bin, or the specific reason
 * cleaning failed.
 */
namespace DuplicateFileDeleter.Models.Scan
{
    public enum FileStatus
    {
        Normal,
        Deleted,
        MovedToRecycleBin,
        AccessDenied,
        PathInvalid,
        FileNotExist,
        FileUsing,
        RecycleBinSizeNotEnough,
        LocationCannotDeleted,
        UnknowCleanFalidReson
    }
}
