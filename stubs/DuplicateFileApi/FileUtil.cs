// Stand-in for the outside DuplicateFileApi.Utils.FileUtil: formats a byte count in gigabytes.
using System.Globalization;

namespace DuplicateFileApi.Utils
{
    public static class FileUtil
    {
        /// <summary>Bytes as gigabytes with two decimals, e.g. 1610612736 → "1.50 GB".</summary>
        public static string FormatGB(long bytes)
        {
            return (bytes / (1024.0 * 1024 * 1024)).ToString("0.00", CultureInfo.InvariantCulture) + " GB";
        }
    }
}
