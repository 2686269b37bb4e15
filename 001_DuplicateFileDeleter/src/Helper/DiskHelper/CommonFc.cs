using System.IO;

namespace DuplicateFileDeleter.Helper.DiskHelper
{
    /// <summary>
    /// Small file-system checks of the disk pages.
    /// </summary>
    public static class CommonFc
    {
        /// <summary>
        /// True when the path names an existing folder.
        /// </summary>
        public static bool IsFolder(string path)
        {
            return Directory.Exists(path);
        }
    }
}
