using System.Windows.Controls;

namespace DuplicateFileDeleter.Views.UserControls
{
    /// <summary>
    /// Start of the similar-photo search (SimilarSelectVM).
    /// </summary>
    public partial class SimilarSelectView : UserControl
    {
        public SimilarSelectView()
        {
            InitializeComponent();
        }
    }
}
