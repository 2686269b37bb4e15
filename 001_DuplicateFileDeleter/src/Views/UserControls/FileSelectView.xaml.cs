using System.Windows.Controls;

namespace DuplicateFileDeleter.Views.UserControls
{
    /// <summary>
    /// The folders to search for duplicate music and photos (FileSelectVM).
    /// </summary>
    public partial class FileSelectView : UserControl
    {
        public FileSelectView()
        {
            InitializeComponent();
        }
    }
}
