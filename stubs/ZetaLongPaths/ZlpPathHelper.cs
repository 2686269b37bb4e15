// Stand-in for ZetaLongPaths' ZlpPathHelper (package not served): the folder part of a long path.
namespace ZetaLongPaths
{
    public static class ZlpPathHelper
    {
        /// <summary>
        /// The path up to its last separator; empty when it has none.
        /// </summary>
        public static string GetDirectoryPathNameFromFilePath(string filePath)
        {
            int i = filePath.LastIndexOfAny(new[] { '\\', '/' });
            return i < 0 ? string.Empty : filePath.Substring(0, i);
        }
    }
}
