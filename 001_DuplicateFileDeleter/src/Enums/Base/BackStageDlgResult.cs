namespace DuplicateFileDeleter.Enums.Base
{
    /// <summary>
    /// Choice made when the main window closes while a scan runs.
    /// </summary>
    public enum BackStageDlgResult
    {
        CloseProgram,
        ViewScanPage
    }
}
