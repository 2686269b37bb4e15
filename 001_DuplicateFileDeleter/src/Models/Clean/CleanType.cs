/*
 * Lists the two ways to clean a file: delete it permanently or move it to the recycle bin.
 */
namespace DuplicateFileDeleter.Models.Clean
{
    public enum CleanType
    {
        Delete,
        MoveToRecycleBin
    }
}
