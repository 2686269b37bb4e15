namespace DuplicateFileDeleter.Models.Scan
{
    /// <summary>
    /// Path helpers for display.
    /// </summary>
    public static class FileSystemUtil
    {
        /// <summary>
        /// Shortens a path to at most maxLength characters by putting "..." in its middle, keeping
        /// its start and its end (the folder name).
        /// </summary>
        public static string CreateElidedPath(string path, int maxLength)
        {
            if (path == null || path.Length <= maxLength || maxLength < 5)
            {
                return path;
            }
            var tail = (maxLength - 3) / 2;
            var head = maxLength - 3 - tail;
            return path.Substring(0, head) + "..." + path.Substring(path.Length - tail);
        }
    }
}
