// Stand-in for the outside TS.Common.Helper.PathHelper: path comparison as Windows sees paths.
using System;

namespace TS.Common.Helper
{
    public static class PathHelper
    {
        /// <summary>
        /// The same folder or file: equal but for letter case and a trailing separator.
        /// </summary>
        public static bool IsEqual(string path1, string path2)
        {
            if (path1 == null || path2 == null) return path1 == path2;
            return string.Equals(path1.TrimEnd('\\', '/'), path2.TrimEnd('\\', '/'), StringComparison.OrdinalIgnoreCase);
        }
    }
}
