using System.Collections.Generic;
using System.Windows.Controls;
using DuplicateFileDeleter.Common.Bases;
using DuplicateFileDeleter.Enums.PageToken;

namespace DuplicateFileDeleter.Models.Windows
{
    /// <summary>
    /// Page-navigation state for the main window. Setters assign fields directly and raise no
    /// change notification, so bindings only see values present when they first read.
    /// </summary>
    public class MainModel : NotifyPropertyChanged
    {
        public MainModel() { }
        private MainPageToken _CurrentPageToken;
        private UserControl _Content;
        private Dictionary<MainPageToken, UserControl> _SwitchContents;
        private MainPageToken _previousPageToken;
        /// <summary>
        /// Starts true, so the overlay counts as shown until something clears it.
        /// </summary>
        private bool _IsShowOcclusion = true; //蒙板是否在显示


        public MainPageToken CurrentPageToken { get { return _CurrentPageToken; } set { _CurrentPageToken = value; } }
        public UserControl Content { get { return _Content; } set { _Content = value; } }
        public Dictionary<MainPageToken, UserControl> SwitchContents { get { return _SwitchContents; } set { _SwitchContents = value; } }
        public MainPageToken PreviousPageToken { get { return _previousPageToken; } set { _previousPageToken = value; } }
        public bool IsShowOcclusion { get { return _IsShowOcclusion; } set { _IsShowOcclusion = value; } }

    }
}
