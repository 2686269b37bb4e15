/*
 * Holds one disk or folder entry for the scan views, built on PathDataModel. The full constructor
 * shortens the path into a display name and sets three flags by comparing this entry with the
 * disks held in CurrentDisks. The other constructors leave size, type and flags at their defaults
 * so they can be filled in later. Only Size and FileCount raise PropertyChanged, so bindings to
 * the other properties keep the values they had when they were set. InitName rebuilds the display
 * name from Path, which the base constructor sets.
 */
using System;
using System.ServiceProcess;
using System.IO;
using System.Management;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;




using System.Media;



namespace DuplicateFileDeleter.Models.Scan
{
    public class DiskPathDataModel : PathDataModel
    {
        private int type;
        private long size;
        private string name;
        private bool isSystemDisk;
        private bool isInternalDisk;
        private bool isMountedDisk;
        private string dirName;
        private int fileCount;

        public int Type
        {
            get { return type; }
            set { type = value; }
        }

        public long Size
        {
            get { return size; }
            // Raises a change notification so bound views refresh when the size is filled in after
            // construction.
            set { size = value; OnPropertyChanged(nameof(Size)); }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Number of files (and, for a folder, subfolders) at its top level.
        /// </summary>
        public int FileCount
        {
            get { return fileCount; }
            set { fileCount = value; OnPropertyChanged(nameof(FileCount)); }
        }

        public bool IsSystemDisk
        {
            get { return isSystemDisk; }
            set { isSystemDisk = value; }
        }

        public bool IsInternalDisk
        {
            get { return isInternalDisk; }
            set { isInternalDisk = value; }
        }

        public bool IsMountedDisk
        {
            get { return isMountedDisk; }
            set { isMountedDisk = value; }
        }

        public string DirName
        {
            get { return dirName; }
            set { dirName = value; }
        }

        public DiskPathDataModel(
            string dirPath,
            int type,
            long size,
            string dirName) : base(dirPath, false)
        {
            Type = type;
            Size = size;
            // Shortened through CreateElidedPath with a limit of 40, narrower than the 62 that
            // InitName uses.
            Name = FileSystemUtil.CreateElidedPath(dirPath, 40);
            DirName = dirName;
            // These flags are computed only once, here, so a later change in CurrentDisks does not
            // update them.
            IsSystemDisk = this.Equals(CurrentDisks.SystemDisk);
            IsInternalDisk = this.Equals(CurrentDisks.InternalDisk);
            IsMountedDisk = this.Equals(CurrentDisks.MountDisk);

            PropertyChanged += clearStoreDataInMain;
        }
        private void clearStoreDataInMain(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A row of the disk analysis list: the folder's name and path; size and count are filled in
        /// later.
        /// </summary>
        public DiskPathDataModel(string name, string dirPath) : base(dirPath, false)
        {
            Name = name;
        }

        /// <summary>
        /// Passes true to the base, where the other constructors pass false, and leaves Name unset
        /// until InitName is called.
        /// </summary>
        public DiskPathDataModel(string dirPath, int type) : base(dirPath, true)
        {
        }
        public void InitName()
        {
            Name = FileSystemUtil.CreateElidedPath(Path, 62);
        }
    }
}
