using System.Windows.Controls;

namespace DuplicateFileDeleter.Views.UserControls
{
    /// <summary>
    /// The folders to search for duplicate files (LocalFolderSelectVM).
    /// </summary>
    public partial class LocalFolderSelectView : UserControl
    {
        public LocalFolderSelectView()
        {
            InitializeComponent();
        }
    }
}
