using System.Windows.Controls;

namespace DuplicateFileDeleter.Views.UserControls
{
    /// <summary>
    /// The folder list of a selection page (FolderSelectModel).
    /// </summary>
    public partial class FolderSelectView : UserControl
    {
        public FolderSelectView()
        {
            InitializeComponent();
        }
    }
}
