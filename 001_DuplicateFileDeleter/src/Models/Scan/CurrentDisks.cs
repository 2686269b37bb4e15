using System;
using System.IO;
using System.Linq;

namespace DuplicateFileDeleter.Models.Scan
{
    /// <summary>
    /// The disks of this computer that the disk rows are compared with: the system disk, the first
    /// other internal disk and the first mounted (removable) disk; null where there is none.
    /// </summary>
    public static class CurrentDisks
    {
        public static PathDataModel SystemDisk { get; } = Make(Path.GetPathRoot(Environment.SystemDirectory));

        public static PathDataModel InternalDisk { get; } = Make(Drives(DriveType.Fixed).FirstOrDefault(d => SystemDisk == null || !SystemDisk.Equals(new PathDataModel(d))));

        public static PathDataModel MountDisk { get; } = Make(Drives(DriveType.Removable).FirstOrDefault());

        private static string[] Drives(DriveType type)
        {
            try
            {
                return DriveInfo.GetDrives().Where(d => d.DriveType == type).Select(d => d.Name).ToArray();
            }
            catch (Exception)
            {
                return new string[0];
            }
        }

        private static PathDataModel Make(string root)
        {
            return string.IsNullOrEmpty(root) ? null : new PathDataModel(root);
        }
    }
}
