using System;
using System.IO;
using System.Linq;

namespace DuplicateFileDeleter.Helper.DiskHelper
{
    /// <summary>
    /// Folders the disk analysis refuses: the Windows folder, the system folders and the program
    /// folders, with everything below them.
    /// </summary>
    public static class BlockFolderList
    {
        private static readonly Environment.SpecialFolder[] BlockedFolders =
        {
            Environment.SpecialFolder.Windows,
            Environment.SpecialFolder.System,
            Environment.SpecialFolder.SystemX86,
            Environment.SpecialFolder.ProgramFiles,
            Environment.SpecialFolder.ProgramFilesX86,
            Environment.SpecialFolder.CommonProgramFiles,
            Environment.SpecialFolder.CommonProgramFilesX86,
        };

        /// <summary>
        /// True when the path is one of the blocked folders or lies inside one.
        /// </summary>
        public static bool IsBlockFolder(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            var full = Trim(Path.GetFullPath(path));
            return BlockedFolders.Select(Environment.GetFolderPath)
                .Where(f => !string.IsNullOrEmpty(f))
                .Select(Trim)
                .Any(f => string.Equals(full, f, StringComparison.OrdinalIgnoreCase) ||
                          full.StartsWith(f + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase));
        }

        private static string Trim(string path)
        {
            return path.Length > 1 ? path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) : path;
        }
    }
}
