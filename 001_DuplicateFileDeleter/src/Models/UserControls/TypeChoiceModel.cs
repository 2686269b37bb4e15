/*
 * Keeps the state for switching pages inside the path-choice control: which UserControl is shown,
 * a map from page token to control, and the current and previous page tokens. It also keeps one
 * extra token for SelectType and one for each of four Pre properties. Every setter only stores its
 * value, so changes raise no notification.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using DuplicateFileDeleter.Common.Bases;
using DuplicateFileDeleter.Enums.PageToken;

namespace DuplicateFileDeleter.Models.UserControls
{
    public class TypeChoiceModel : NotifyPropertyChanged
    {
        public TypeChoiceModel() { }
        private UserControl _Content;
        /// <summary>
        /// Starts as an empty dictionary rather than null, so lookups and adds work at once; each
        /// token maps to one control, and Add with a token already present throws.
        /// </summary>
        private Dictionary<PathChoicePageToken, UserControl> _SwitchContents = new Dictionary<PathChoicePageToken, UserControl>();
        /// <summary>
        /// Previous and current both start at PathTypeSelectPage, so going back before any navigation
        /// stays on that page.
        /// </summary>
        private PathChoicePageToken _PreviousPageToken = PathChoicePageToken.PathTypeSelectPage;
        private PathChoicePageToken _CurrentPageToken = PathChoicePageToken.PathTypeSelectPage;
        /// <summary>
        /// These five tokens have no initializer, so each holds the enum's zero value until it is
        /// assigned.
        /// </summary>
        private PathChoicePageToken _SelectTypePageToken;
        private PathChoicePageToken _PreRecomdPage;
        private PathChoicePageToken _PreSimilRecomdPage;
        private PathChoicePageToken _PreToolboxPage;
        private PathChoicePageToken _PreDiskAnalytics;

        public UserControl Content { get { return _Content; } set { _Content = value; } }
        public Dictionary<PathChoicePageToken, UserControl> SwitchContents { get { return _SwitchContents; } set { _SwitchContents = value; } }
        public PathChoicePageToken PreviousPageToken { get { return _PreviousPageToken; } set { _PreviousPageToken = value; } }
        public PathChoicePageToken CurrentPageToken { get { return _CurrentPageToken; } set { _CurrentPageToken = value; } }
        /// <summary>
        /// The property name SelectType differs from its field _SelectTypePageToken.
        /// </summary>
        public PathChoicePageToken SelectType { get { return _SelectTypePageToken; } set { _SelectTypePageToken = value; } }
        public PathChoicePageToken PreRecomdPage { get { return _PreRecomdPage; } set { _PreRecomdPage = value; } }
        public PathChoicePageToken PreSimilRecomdPage { get { return _PreSimilRecomdPage; } set { _PreSimilRecomdPage = value; } }
        public PathChoicePageToken PreToolboxPage { get { return _PreToolboxPage; } set { _PreToolboxPage = value; } }
        public PathChoicePageToken PreDiskAnalytics { get { return _PreDiskAnalytics; } set { _PreDiskAnalytics = value; } }
    }
}
