using System;
using System.IO;

namespace DuplicateFileDeleter.Helper
{
    /// <summary>
    /// Drive checks of the disk page, on DriveInfo.
    /// </summary>
    public static class WindowsApi
    {
        /// <summary>
        /// True when the drive is no CD/DVD drive.
        /// </summary>
        public static bool IsNotOptodrive(string root)
        {
            try
            {
                return new DriveInfo(root).DriveType != DriveType.CDRom;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// True when the drive can be read now.
        /// </summary>
        public static bool IsDriveReady(string root)
        {
            try
            {
                return new DriveInfo(root).IsReady;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
