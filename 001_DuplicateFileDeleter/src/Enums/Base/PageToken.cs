/*
 * Stored in a byte, with implicit values running from Home = 0 to DiskAnalytics = 24. Values are
 * positional, so inserting a member renumbers every later one.
 */
namespace DuplicateFileDeleter.Enums.Base
{
    /// <summary>
    /// The pages and dialogs the navigation service opens.
    /// </summary>
    public enum PageToken : byte
    {
        Home,
        Scan,
        SimilarImage,
        MainWindow,
        HomePage,
        DiskHomePage,
        ExcludePathDlg,
        FileTypeDlg,
        ErrorPathDlg,
        ScanPath,
        GDFolderDlg,
        DiskScanPath,
        SimilarImagePage,
        MonitorDlg,
        MonitorMsgDlg,
        FileSelect,
        SimilarSelect,
        TypeChoice,
        PathTypeSelect,
        CloudPathSelect,
        LocalFolderSelect,
        FileScanSettingDlg,
        ToolBoxSelect,
        OpenSelectFile,
        DiskAnalytics
    }
}
