/*
 * Lists the scan modes: compare file content or compare file names.
 */
namespace DuplicateFileDeleter.Models.Scan
{
    public enum ScanType
    {
        Content,
        FileName
    }
}
