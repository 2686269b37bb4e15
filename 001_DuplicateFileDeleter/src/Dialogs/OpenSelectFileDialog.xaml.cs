using System.IO;
using DuplicateFileDeleter.Helper;
using DuplicateFileDeleter.ViewModels;
using TS.UI.Controls;

namespace DuplicateFileDeleter.Dialogs
{
    /// <summary>
    /// OpenSelectFileDialog.xaml 的交互逻辑
    /// </summary>
    public partial class OpenSelectFileDialog : ModernWindow
    {
        /// <summary>
        /// Shows the details of the view model's file and, when the file is on this computer, its
        /// preview (PreviewHelper's control for its kind).
        /// </summary>
        public OpenSelectFileDialog()
        {
            InitializeComponent();
            Loaded += (sender, e) =>
            {
                string path = (DataContext as OpenSelectFileDlgVM)?.ShowScanFileInfo?.FullPath;
                if (File.Exists(path))
                    Preview.Content = PreviewHelper.GetPreviewControl(path);
            };
        }
    }
}
