/*
 * Screen states across a scan and delete cycle, with Scanning as zero.
 */
namespace DuplicateFileDeleter.Enums.DuplicateFile
{
    public enum VisibilityType
    {
        Scanning,
        Scanned,
        Deleting,
        Deleted,
        NoSelectData,
        Stoped,
    }
}
