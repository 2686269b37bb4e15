namespace DuplicateFileDeleter.Resources
{
    /// <summary>
    /// Text of the scan settings.
    /// </summary>
    public static partial class Strings
    {
        /// <summary>
        /// Tooltip of the file-type options.
        /// </summary>
        public static string FileType => "Only the file types ticked here are scanned.";
    }
}
