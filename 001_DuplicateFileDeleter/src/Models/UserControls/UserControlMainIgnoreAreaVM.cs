namespace DuplicateFileDeleter.Models.UserControls
{
    /// <summary>
    /// State of the disk page's option area (statistics, quick preview, open in Explorer), carried in
    /// the Tag of its controls.
    /// </summary>
    public class UserControlMainIgnoreAreaVM
    {
        public bool TheInformationStatisticsIsEnabled { get; set; }

        public bool TheFastViewIsEnabled { get; set; }

        public bool ExploreIsChecked { get; set; }
    }
}
