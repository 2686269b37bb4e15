using System;
using DuplicateFileDeleter.Common.Bases;

namespace DuplicateFileDeleter.Models.Scan
{
    /// <summary>
    /// A folder in a path list (scan targets, excluded folders, disk analysis rows), with a check
    /// flag.
    /// </summary>
    public class PathDataModel : NotifyPropertyChanged
    {
        private string path;
        private bool isSelected;

        public PathDataModel(string path) : this(path, false)
        {
        }

        public PathDataModel(string path, bool isSelected)
        {
            this.path = path;
            this.isSelected = isSelected;
        }

        public string Path
        {
            get { return path; }
            set { path = value; OnPropertyChanged(nameof(Path)); OnPropertyChanged(nameof(PathString)); }
        }

        /// <summary>
        /// The path as the list shows it.
        /// </summary>
        public string PathString => path;

        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; OnPropertyChanged(nameof(IsSelected)); }
        }

        /// <summary>
        /// Two entries are equal when they name the same folder, letter case aside.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is PathDataModel other && string.Equals(path, other.path, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return path == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(path);
        }
    }
}
