/*
 * Shows the result of the background monitor scan and reacts to how the user closes that dialog.
 * ShowBackStageResult is the callback MonitorDlgVM hands to the restarted scan; when the scan
 * reports something new, it navigates to the monitor message dialog with the scan text. That
 * dialog's Loaded command passes the dialog instance here. It is kept for CloseWindow, and its
 * closed event decides whether to go on to the scan page.
 */
using DuplicateFileDeleter.Dialogs;
using DuplicateFileDeleter.Enums.Base;
using DuplicateFileDeleter.Properties;
using System;
using System.Windows;
using TS.MvvmLight;
using TS.MvvmLight.Command;
using TS.MvvmLight.Views;

namespace DuplicateFileDeleter.ViewModels
{
    public class MonitorMessageVM : VMBase
    {
        private string strScanInfo;

        private MonitorMessageDlg monitorMessageDlg;
        public string StrScanInfo
        {
            get { return this.Get<string>(); }
            set { this.Set(value); }
        }

        #region Commands
        public DelegateCommand<object> ExecuteDialogLoaded
        {
            get
            {
                return this.GetCommand<DelegateCommand<object>>(
                    BENUM_COMMAND.ExecuteDialogLoaded,
                    o => new DelegateCommand<object>(this.DoExecuteDialogLoaded)
                );
            }
        }

        private void DoExecuteDialogLoaded(object sender)
        {
            var dialog = sender as MonitorMessageDlg;

            // A sender that is not a MonitorMessageDlg, null included, is ignored and no handler
            // is attached.
            if (dialog == null)
            {
                return;
            }

            monitorMessageDlg = dialog;
            monitorMessageDlg.MonitorMsgDlgClosed += OnMonitorMsgDlgClosed;
        }

        /// <summary>
        /// OK opens the scan page on the watched folders; Cancel or another way of closing leaves it.
        /// </summary>
        private void OnMonitorMsgDlgClosed(object sender, BackStageDlgResult result)
        {
            if (result == BackStageDlgResult.OK)
            {
                Navigate.NavigateTo(PageToken.ScanPath, SettingDll.Default.MonitorPath);
            }
        }

        #endregion

        /// <summary>
        /// 关闭当前的窗口
        /// </summary>
        public void CloseWindow()
        {
            // Does nothing until the Loaded command has stored a dialog.
            if (monitorMessageDlg != null)
            {
                monitorMessageDlg.Close();
            }
        }

        public MonitorMessageVM()
        {

        }

        /// <summary>
        /// The background scan's finish handler: when duplicates not reported before turned up, this
        /// dialog shows the result (on the UI thread).
        /// </summary>
        public static void ShowBackStageResult(bool isNew, string scanInfo)
        {
            if (!isNew)
            {
                return;
            }
            // ?. skips the navigation when Application.Current is null; BeginInvoke queues it and
            // returns at once, so the caller does not wait for the dialog.
            Application.Current?.Dispatcher.BeginInvoke(new Action(() =>
                NavigationService<PageToken>.GetInstance().NavigateTo(PageToken.MonitorMsgDlg, scanInfo)));
        }
    }
}
