using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace DuplicateFileDeleter.Views.UserControls
{
    /// <summary>
    /// DiskScanView.xaml 的交互逻辑
    /// </summary>
    public partial class DiskScanView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the view has no logic of its own here.
        /// </summary>
        public DiskScanView()
        {
            InitializeComponent();
        }
    }
}
