/*
 * Reports the result of a scan. A static helper puts three already formatted strings into named
 * text blocks and shows the dialog modally over the application's main window until its close
 * button is pressed.
 */
using TS.UI.Controls;
using System.Runtime.CompilerServices;
using System.Windows;

namespace DuplicateFileDeleter.Dialogs
{
    /// <summary>
    /// Interaction logic for ScanCompleteDialog.xaml
    /// </summary>
    public partial class ScanCompleteDialog : ModernWindow
    {
        public ScanCompleteDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 展示弹窗方法
        /// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ShowDialog(string saveSpace, string documentsCount, string costTime)
        {
			// The object initializer sets the Text of each named block after the constructor's
			// InitializeComponent has created them.
			ScanCompleteDialog dialog = new ScanCompleteDialog
			{
				tbSaveSpace = { Text = saveSpace },
				tbDocumentsCount = { Text = documentsCount },
				tbCostTime = { Text = costTime },
				Owner = Application.Current.MainWindow
			};
			dialog.ShowDialog();
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BtnCloseClick(object sender, RoutedEventArgs e)
		{
			Close();
        }
	}
}
