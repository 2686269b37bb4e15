namespace DuplicateFileDeleter.Enums.Base
{
    /// <summary>
    /// Choice made when the main window closes while a scan runs, and the button that closed the
    /// background-scan message (None: closed another way).
    /// </summary>
    public enum BackStageDlgResult
    {
        CloseProgram,
        ViewScanPage,
        None,
        OK,
        Cancel
    }
}
