/*
 * Asks the user to confirm an action on a file and offers a checkbox that stops future reminders.
 * OK and Cancel set DialogResult, which closes a modally shown window and returns true or false.
 */
using DuplicateFileDeleter.Enums.Base;
using TS.UI.Controls;
using System.Runtime.CompilerServices;
using System.Windows;

namespace DuplicateFileDeleter.Dialogs
{
    /// <summary>
    /// UnSelectAllTips.xaml 的交互逻辑
    /// </summary>
    public partial class UnSelectAllTips : ModernWindow
    {
        public bool IsNotNeedRemindTips
        {
            // .Value assumes the checkbox is never left in its null, indeterminate state.
            get => cb_remind.IsChecked.Value ;
            set => cb_remind.IsChecked = value;
        }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UnSelectAllTips(string fileName,TipsDialogType type)
        {
			InitializeComponent();
			// The dialog type picks the format string, and fileName is passed as its first
			// argument.
			tb_tips.Text = string.Format(type == TipsDialogType.LockedTips ? DuplicateFileDeleter.Resources.Strings.LockedTips : DuplicateFileDeleter.Resources.Strings.SelectAllTip, fileName);
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void btn_ok_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void btn_cancel_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
        }
    }
}
