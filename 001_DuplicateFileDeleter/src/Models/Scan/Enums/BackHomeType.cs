/*
 * Lists the reasons for returning home, with no files found as its own case.
 */
namespace DuplicateFileDeleter.Models.Scan.Enums
{
    public enum BackHomeType
    {
        None,
        Normal,
        NotFindFiles
    }
}
