using TS.UI.Controls;

namespace DuplicateFileDeleter.Dialogs
{
    /// <summary>
    /// OpenSelectFileDialog.xaml 的交互逻辑
    /// </summary>
    public partial class OpenSelectFileDialog : ModernWindow
    {
        /// <summary>
        /// Plain window that only loads its markup.
        /// </summary>
        public OpenSelectFileDialog()
        {
            InitializeComponent();
        }
    }
}
