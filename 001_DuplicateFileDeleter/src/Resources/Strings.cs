namespace DuplicateFileDeleter.Resources
{
    /// <summary>
    /// The program's own text, in plain English. Each area adds the keys it reads in a partial
    /// file of its own (public static partial class Strings).
    /// </summary>
    public static partial class Strings
    {
        /// <summary>
        /// The main window's title; a second start finds the running copy's window by it.
        /// </summary>
        public static string AppTitle => "Duplicate File Deleter";
    }
}
