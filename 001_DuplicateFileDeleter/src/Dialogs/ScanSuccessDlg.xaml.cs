/*
 * A notice window whose only code closes it when its OK button is clicked; the rest comes from its
 * markup.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using DuplicateFileDeleter.Dialogs;

namespace DuplicateFileDeleter.Dialogs
{
    /// <summary>
    /// Interaction logic for ScanSuccessDlg.xaml
    /// </summary>
    public partial class ScanSuccessDlg : TS.UI.Controls.ModernWindow
    {
        public ScanSuccessDlg()
        {
            InitializeComponent();
        }
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void btn_okClick(object sender, RoutedEventArgs e)
		{
			Close();
		}
	}
}
