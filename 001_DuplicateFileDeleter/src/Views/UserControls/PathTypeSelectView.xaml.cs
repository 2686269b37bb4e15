using System.Windows.Controls;

namespace DuplicateFileDeleter.Views.UserControls
{
    /// <summary>
    /// Choice of local folders, music and photos or cloud drives (PathTypeSelectVM).
    /// </summary>
    public partial class PathTypeSelectView : UserControl
    {
        public PathTypeSelectView()
        {
            InitializeComponent();
        }
    }
}
