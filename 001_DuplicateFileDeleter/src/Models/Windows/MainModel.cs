/*
 * Holds the main window's navigation state: the current and previous page tokens, the control on
 * show, a map from token to control, and whether the mask is displayed. Each setter stores the
 * value and then raises a change notification, so bound views update.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using DuplicateFileDeleter.Common.Bases;

namespace DuplicateFileDeleter.Models.Windows
{
    // Inside the namespace, so it wins over the copy DuplicateFileDeleter.Models.PageToken.
    using PageToken = DuplicateFileDeleter.Enums.Base.PageToken;

    /// <summary>
    /// Page-navigation state for the main window; each setter announces its change.
    /// </summary>
    public class MainModel : NotifyPropertyChanged
    {
        public MainModel() { }
        /// <summary>
        /// With no initializer, both tokens start at the enum's zero value.
        /// </summary>
        private PageToken _CurrentPageToken;
        private UserControl _Content;
        /// <summary>
        /// Unlike the path-choice model, this map starts null, so it must be assigned before any
        /// lookup.
        /// </summary>
        private Dictionary<PageToken, UserControl> _SwitchContents;
        private PageToken _previousPageToken;
        /// <summary>
        /// Starts true, so the mask shows until this is set to false.
        /// </summary>
        private bool _IsShowOcclusion = true; //蒙板是否在显示


        /// <summary>
        /// The notification fires on every set, even when the value is unchanged, and nameof keeps
        /// the name in step with the property.
        /// </summary>
        public PageToken CurrentPageToken { get { return _CurrentPageToken; } set { _CurrentPageToken = value; OnPropertyChanged(nameof(CurrentPageToken)); } }
        public UserControl Content { get { return _Content; } set { _Content = value; OnPropertyChanged(nameof(Content)); } }
        public Dictionary<PageToken, UserControl> SwitchContents { get { return _SwitchContents; } set { _SwitchContents = value; OnPropertyChanged(nameof(SwitchContents)); } }
        public PageToken PreviousPageToken { get { return _previousPageToken; } set { _previousPageToken = value; OnPropertyChanged(nameof(PreviousPageToken)); } }
        public bool IsShowOcclusion { get { return _IsShowOcclusion; } set { _IsShowOcclusion = value; OnPropertyChanged(nameof(IsShowOcclusion)); } }

    }
}
