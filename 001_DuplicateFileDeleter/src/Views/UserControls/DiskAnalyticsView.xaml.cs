using System.Windows.Controls;

namespace DuplicateFileDeleter.Views.UserControls
{
    /// <summary>
    /// Page of the disk analytics view model, which holds nothing yet.
    /// </summary>
    public partial class DiskAnalyticsView : UserControl
    {
        public DiskAnalyticsView()
        {
            InitializeComponent();
        }
    }
}
