/*
 * Defines a two-stage scan view state and the scan lifecycle status, where Start is explicitly
 * zero, the default.
 */
namespace DuplicateFileDeleter.Enums.DuplicateFile
{
    public enum ScanStatesType
    {
        Scaning,
        ShowScanData,
    }

    /// <summary>
    /// 扫描状态，开始扫描，暂停，停止
    /// </summary>
    public enum ScanStatus
    {
        Start = 0,
        Pause,
        Stop,
        Completed,
        Interrupt,
    }
}
