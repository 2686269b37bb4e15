/*
 * Pages the main window can show, with PathChoicePage as zero, the default.
 */
namespace DuplicateFileDeleter.Enums.PageToken
{
    public enum MainPageToken
    {
        PathChoicePage,
        CoreProcessPage,
        SimilarImagePage,
        DiskScanPage,
    }
}
