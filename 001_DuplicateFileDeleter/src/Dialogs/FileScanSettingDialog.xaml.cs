using System.Windows;
using TS.ControlLibV2.Interfaces;
using TS.UI.Controls;

namespace DuplicateFileDeleter.Dialogs
{
    /// <summary>
    /// FileScanSettingDialog.xaml 的交互逻辑: folders dropped on the window go to its view model.
    /// </summary>
    public partial class FileScanSettingDialog : ModernWindow
    {
        public FileScanSettingDialog()
        {
            InitializeComponent();
        }

        private void Window_Drop(object sender, DragEventArgs e)
        {
            if (e.Data.GetData(DataFormats.FileDrop) is string[] files)
            {
                (DataContext as IDragDropFiles)?.DropFiles(null, files);
            }
        }
    }
}
