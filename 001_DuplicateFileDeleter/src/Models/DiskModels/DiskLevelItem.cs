using System;
using System.IO;
using DuplicateFileDeleter.Common.Bases;

namespace DuplicateFileDeleter.Models.DiskModels
{
    public class DiskLevelItem : NotifyPropertyChanged
    {
        public DiskFileSystemItem DiskFile { get; set; }
        public bool IsRoot { get; set; } = false;
        public bool IsEnable { get; set; } = true;
        public string Name { get; set; }
        public bool IsSelected { get; set; } = false;
        public string VolumeLabel { get; set; }
        public bool IsInternalDisk { get; set; }
        public bool IsSystemDisk { get; set; }

        /// <summary>
        /// What this entry stands for in the disk page's drive list (all drives or one drive).
        /// </summary>
        public DiskTypeStatus DiskTypeStatus { get; set; }

        private bool isChecked;

        /// <summary>
        /// Whether this entry is the one chosen in the drive list.
        /// </summary>
        public bool IsChecked
        {
            get { return isChecked; }
            set { isChecked = value; OnPropertyChanged(nameof(IsChecked)); }
        }

        /// <summary>
        /// The text shown for this entry; the same as Name.
        /// </summary>
        public string Header
        {
            get { return Name; }
            set { Name = value; }
        }

        public string FontPath { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }

        /// <summary>
        /// The drive this entry stands for; null for all drives.
        /// </summary>
        public DriveInfo Drive { get; set; }

        /// <summary>
        /// An entry of the drive list, filled in by the caller.
        /// </summary>
        public DiskLevelItem() : this(null)
        {
        }

        /// <summary>
        /// A null diskFile stands for the top level covering all disks, named by the fixed literal
        /// instead of a path.
        /// </summary>
        public DiskLevelItem(DiskFileSystemItem diskFile)
        {
            this.DiskFile = diskFile;
            this.Name = DiskFile?.Name ?? "";
            if (this.DiskFile == null)
            {
                Name = "所有硬盘";
            }
            this.InitName();
            DiskLevelItem_Loaded(this, EventArgs.Empty);
        }

        /// <summary>
        /// Files are never navigable. A folder is disabled only when Children is an empty list. A
        /// null Children leaves it enabled.
        /// </summary>
        private void DiskLevelItem_Loaded(object sender, EventArgs e)
        {
            if (DiskFile == null)
            {
                return;
            }
            if (DiskFile.IsDirectory == false)
            {
                this.IsEnable = false;
                return;
            }
            if (DiskFile.Children != null && DiskFile.Children.Count == 0)
            {
                this.IsEnable = false;
            }
            else
            {
                this.IsEnable = true;
            }
        }

        /// <summary>
        /// Checks (or unchecks) the files of the list that lie on this entry's drive or folder (all
        /// of them for the all-drives entry).
        /// </summary>
        public void OparetionFilter(bool changed, System.Collections.IEnumerable source)
        {
            foreach (var item in Matching(source))
            {
                if (!item.IsDirectory)
                {
                    item.IsFlag = changed;
                }
            }
        }

        /// <summary>
        /// Checks (or unchecks) every tile of the treemap, files and folders, that lies on this
        /// entry's drive or folder.
        /// </summary>
        public void TreeMapOparetionFilter(bool changed, System.Collections.IEnumerable source)
        {
            foreach (var item in Matching(source))
            {
                item.IsFlag = changed;
            }
        }

        private System.Collections.Generic.IEnumerable<DiskFileSystemItem> Matching(System.Collections.IEnumerable source)
        {
            var root = Drive?.Name ?? DiskFile?.FullPath;
            foreach (var item in source ?? new object[0])
            {
                if (item is DiskFileSystemItem file && (root == null || (file.FullPath ?? "").StartsWith(root, StringComparison.OrdinalIgnoreCase)))
                {
                    yield return file;
                }
            }
        }

        public void InitName()
        {
            if (this.DiskFile == null)
            {
                Name = "所有硬盘";
                return;
            }
            // Only a drive root (a path that is its own root) gets the drive's label and flags.
            if (DiskFile.FullPath != null && string.Equals(Path.GetPathRoot(DiskFile.FullPath), DiskFile.FullPath, StringComparison.OrdinalIgnoreCase))
            {
                //Root Dir
                DriveInfo drive = new System.IO.DriveInfo(DiskFile.FullPath);
                VolumeLabel = drive.VolumeLabel;
                // Only the first character, the drive letter, is compared, ignoring case.
                if (string.Equals(DiskFile.FullPath[0].ToString(), Environment.SystemDirectory[0].ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    IsSystemDisk = true;
                }
                if (drive.DriveType == DriveType.Fixed)
                {
                    IsInternalDisk = true;
                }
                if (!string.IsNullOrEmpty(VolumeLabel))
                {
                    Name = $"{Name} [{VolumeLabel}]";
                }
            }
            // An empty name would show nothing, so a placeholder is used.
            if (string.IsNullOrEmpty(Name))
            {
                Name = "??";
            }
            // Strips every trailing slash or backslash, for example "Docs\\" becomes "Docs".
            while(Name.EndsWith(@"/") || Name.EndsWith(@"\"))
            {
                Name = Name.Substring(0, Name.Length - 1);
            }
        }
    }
}
