using DuplicateFileDeleter.Dialogs;
using System.Windows;
using TS.MvvmLight;
using TS.MvvmLight.Command;

namespace DuplicateFileDeleter.ViewModels
{
    /// <summary>
    /// View model of the scan-message dialog; it holds the dialog so the dialog can be closed from
    /// code.
    /// </summary>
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

        /// <summary>
        /// Keeps the dialog only when the sender is a MonitorMessageDlg; any other sender is
        /// ignored.
        /// </summary>
        private void DoExecuteDialogLoaded(object sender)
        {
            var tmpDlg = sender as MonitorMessageDlg;

            if (tmpDlg == null)
            {
                return;
            }

            monitorMessageDlg = tmpDlg;
        }

        #endregion

        /// <summary>
        /// 关闭当前的窗口
        /// </summary>
        public void CloseWindow()
        {
            // Does nothing until the dialog's loaded command has run.
            if (monitorMessageDlg != null)
            {
                monitorMessageDlg.Close();
            }
        }

        public MonitorMessageVM()
        {

        }
    }
}
