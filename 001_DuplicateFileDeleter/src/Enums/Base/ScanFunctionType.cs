/*
 * GoogleDriveScan is 0, so it is the default value.
 */
namespace DuplicateFileDeleter.Enums.Base
{
    public enum ScanFunctionType
    {
        GoogleDriveScan,
        LocalScan
    }
}
