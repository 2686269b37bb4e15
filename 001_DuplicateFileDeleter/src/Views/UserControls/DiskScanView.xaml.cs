using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using DuplicateFileDeleter.Helper;

namespace DuplicateFileDeleter.Views.UserControls
{
    /// <summary>
    /// DiskScanView.xaml 的交互逻辑
    /// </summary>
    public partial class DiskScanView : UserControl
    {
        /// <summary>
        /// Loads the XAML.
        /// </summary>
        public DiskScanView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A list item was checked or unchecked: the page works out the checked sum anew.
        /// </summary>
        private void OnItemChecked(object sender, RoutedEventArgs e)
        {
            Util.SelectChanged((sender as FrameworkElement)?.DataContext);
        }
    }
}
