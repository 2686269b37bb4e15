/*
 * Deleted_Success is 0 and so is the default value.
 */
namespace DuplicateFileDeleter.Enums.DuplicateFile
{
    public enum DeletedType
    {
        Deleted_Success,
        Deleted_Warning,
        Deleted_Failed
    }
}
