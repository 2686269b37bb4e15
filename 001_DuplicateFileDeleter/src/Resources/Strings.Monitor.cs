namespace DuplicateFileDeleter.Resources
{
    /// <summary>
    /// The folder monitor's text.
    /// </summary>
    public static partial class Strings
    {
        /// <summary>
        /// The chosen folder holds a watched folder.
        /// </summary>
        public static string IsAddThatPathMonitor4 => "The folder holds a folder that is watched already. Watch this folder instead of it?";

        /// <summary>
        /// The chosen folder lies inside a watched folder.
        /// </summary>
        public static string IsAddThatPathMonitor3 => "The folder lies inside a watched folder. Watch it as well?";

        /// <summary>
        /// The chosen folder lies inside a watched folder (the Downloads folder was not found).
        /// </summary>
        public static string IsAddThatPathMonitor2 => "The folder lies inside a watched folder and is watched with it. Add it anyway?";

        public static string PathIsInMonitor => "The folder is watched already.";

        public static string FileNotFoundException => "The file or folder was not found.";

        /// <summary>
        /// A background scan's result: {0} groups, {1} files.
        /// </summary>
        public static string BackStageScanResult => "The background scan found {0} groups of duplicate files ({1} files) in the watched folders. Open them on the scan page?";
    }
}
