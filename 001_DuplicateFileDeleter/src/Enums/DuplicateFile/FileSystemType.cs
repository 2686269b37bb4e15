/*
 * GoogleDriveScan is 0, so it is the default value.
 */
namespace DuplicateFileDeleter.Enums.DuplicateFile
{
    public enum FileSystemType
    {
        GoogleDriveScan,
        LocalFolderScan
    }
}
