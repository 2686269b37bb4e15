using DuplicateFileDeleter.Common.Bases;

namespace DuplicateFileDeleter.Models.Scan
{
    /// <summary>
    /// A folder in a settings list (folders to scan, folders excluded) with its check box.
    /// </summary>
    public class PathDataModel : NotifyPropertyChanged
    {
        private string _path;
        private bool _isSelected;

        public PathDataModel(string path) : this(path, false)
        {
        }

        public PathDataModel(string path, bool isSelected)
        {
            _path = path;
            _isSelected = isSelected;
        }

        public string Path
        {
            get { return _path; }
            set
            {
                _path = value;
                OnPropertyChanged(nameof(Path));
                OnPropertyChanged(nameof(PathString));
            }
        }

        /// <summary>
        /// The path as the lists show it.
        /// </summary>
        public string PathString
        {
            get { return _path; }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }
    }
}
