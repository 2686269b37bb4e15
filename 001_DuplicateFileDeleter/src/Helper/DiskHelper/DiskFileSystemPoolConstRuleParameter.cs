using System;

namespace DuplicateFileDeleter.Helper.DiskHelper
{
    /// <summary>
    /// Key of one scanned place (a drive or a chosen folder) in the disk scan's pool.
    /// </summary>
    public class DiskFileSystemPoolConstRuleParameter
    {
        public DiskFileSystemPoolConstRuleParameter(string path)
        {
            Path = path;
        }

        /// <summary>
        /// The drive or folder scanned.
        /// </summary>
        public string Path { get; }

        public override bool Equals(object obj)
        {
            return obj is DiskFileSystemPoolConstRuleParameter other && string.Equals(Path, other.Path, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return Path == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(Path);
        }
    }
}
