/*
 * Reasons for stopping a background scan, numbered explicitly 1, 2, 4 and 5.
 */
namespace DuplicateFileDeleter.Enums.DuplicateFile
{
    public enum StopBackStageScanStatus
    {
        ScanComplete = 1,
        ActionScan = 2,
        CloseMonitor = 4,
        Other = 5,
    }
}
