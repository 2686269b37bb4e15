using System.Windows;

namespace DuplicateFileDeleter.Dialogs
{
    /// <summary>
    /// Lists the folders a search could not read or the files a removal could not handle; its view
    /// model is ErrorPathDlgVM.
    /// </summary>
    public partial class ErrorPathDialog : Window
    {
        public ErrorPathDialog()
        {
            InitializeComponent();
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
