using System.Windows.Controls;

namespace DuplicateFileDeleter.Views.UserControls
{
    /// <summary>
    /// The duplicate search page; its view model is ScanPageVM.
    /// </summary>
    public partial class ScanPageView : UserControl
    {
        public ScanPageView()
        {
            InitializeComponent();
        }
    }
}
