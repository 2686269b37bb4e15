/*
 * Lists the scan and delete stages that decide which view is visible.
 */
namespace DuplicateFileDeleter.ViewModels
{
    public enum VisibilityType
    {
        Scanning,
        Scanned,
        Deleting,
        Deleted
    }
}
