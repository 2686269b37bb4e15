namespace DuplicateFileDeleter.Enums.PageToken
{
    public enum PathChoicePageToken
    {
        /// <summary>
        /// Sub-pages inside the path choice area. DiskScanPage is also in MainPageToken, but the
        /// two enums are separate types.
        /// </summary>
        FileSelectPage,
        SimilarSelectPage,
        PathTypeSelectPage,
        CloudPathSelectPage,
        LocalFolderSelectPage,
        WebFolderPage,
        ToolboxPage,
        DiskAnalyticsPage,
        DiskPathSelectPage,
        DiskScanPage,
        /// <summary>
        /// The scan settings' path mode that takes sub-folders in (what their reset restores).
        /// </summary>
        ContainSubfolders,
    }
}
