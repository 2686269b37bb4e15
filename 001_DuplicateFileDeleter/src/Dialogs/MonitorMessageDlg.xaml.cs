/*
 * A message dialog that shows a scan text with OK and Cancel buttons. Each button records its
 * choice, brings the owner window to the front and closes the dialog; on unload, the dialog
 * reports the choice through MonitorMsgDlgClosed.
 */
using DuplicateFileDeleter.Enums.Base;
using System;
using System.Windows;
using TS.UI.Controls;

namespace DuplicateFileDeleter.Dialogs
{
    /// <summary>
    /// MonitorMessageDlg.xaml 的交互逻辑
    /// </summary>
    public partial class MonitorMessageDlg : ModernDialog
    {
        /// <summary>
        /// This stays None if the dialog is closed any other way than through the two buttons, so
        /// subscribers then receive None.
        /// </summary>
        BackStageDlgResult buttonResult = BackStageDlgResult.None;

        public event EventHandler<BackStageDlgResult> MonitorMsgDlgClosed;
        public BackStageDlgResult ButtonResult { get { return buttonResult; } }

        public MonitorMessageDlg(string scanInfo)
        {

            InitializeComponent();

            this.ScanInfoText.Text = scanInfo;
        }
        private void Ok_Button_Click(object sender, RoutedEventArgs e)
        {
            buttonResult = BackStageDlgResult.OK;
            // Owner is read without a null check, so it must be set before the dialog is shown.
            this.Owner.Activate();
            this.Close();

        }

        private void Cancel_Button_Click(object sender, RoutedEventArgs e)
        {
            buttonResult = BackStageDlgResult.Cancel;
            this.Owner.Activate();
            this.Close();
        }

        private void MonitorMsgDlg_Unloaded(object sender, EventArgs e)
        {
            MonitorMsgDlgClosed?.Invoke(this, ButtonResult);
        }
    }
}
