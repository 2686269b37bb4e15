/*
 * A ModernWindow whose content comes entirely from its markup; the code only loads it.
 */
using TS.UI.Controls;
using System.Windows;

namespace DuplicateFileDeleter.Dialogs
{
	/// <summary>
	/// ExcludePathDialog.xaml 的交互逻辑
	/// </summary>
	public partial class ExcludePathDialog : ModernWindow
	{
		public ExcludePathDialog()
		{
			InitializeComponent();
		}
	}
}
