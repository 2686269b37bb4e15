/*
 * Code-behind for the cloud path selection control; its constructor only loads the XAML-defined
 * content.
 */
using System.Windows;
using System.Windows.Controls;
using DuplicateFileDeleter.Controls;

namespace DuplicateFileDeleter.Views.UserControls
{
    /// <summary>
    /// CloudPathSelectView.xaml 的交互逻辑
    /// </summary>
    public partial class CloudPathSelectView : UserControl
    {
        public CloudPathSelectView()
        {
            InitializeComponent();
        }
    }
}
