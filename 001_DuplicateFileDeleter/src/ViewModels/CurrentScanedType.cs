/*
 * Lists the stages of a scan-and-delete run shown to the user.
 */
namespace DuplicateFileDeleter.ViewModels
{
    public enum CurrentScanedType
    {
        Scanning,
        Scaned,
        Deleting,
        Deleted
    }
}
