using System;
using DuplicateFileDeleter.Enums;
using DuplicateFileDeleter.Enums.Base;
using NLog;
using TS.MvvmLight.Command;
using System.Windows;
using System.Threading.Tasks;
using CYSAREX.Common.Helper;
using DuplicateFileDeleter.Dialogs;
using DuplicateFileDeleter.Service;

namespace DuplicateFileDeleter.ViewModels.UserControls
{
    /// <summary>
    /// 云盘选路
    /// </summary>
    public class CloudPathSelectVM : PageVMBase
    {
        /// <summary>
        /// 继续
        /// </summary>
        public DelegateCommand ContinueBtnCommand { get; }

        /// <summary>
        /// 返回
        /// </summary>
        public DelegateCommand BackBtnCommand { get; }

        /// <summary>
        /// 改变选择方式
        /// </summary>
        public DelegateCommand<object> ChangeTypeCmd { get; }

        /// <summary>
        /// 谷歌盘教程命令
        /// </summary>
        public DelegateCommand GoogleDriveTipsCommand { get; }

        private WebSelectType _webSelectTypeWay;

        /// <summary>
        /// 选择方式 
        /// </summary>
        public WebSelectType WebSelectTypeWay
        {
            get { return _webSelectTypeWay; }
            set { _webSelectTypeWay = value; }
        }

        /// <summary>
        /// 页面加载
        /// </summary>
        protected override void OnPageLoaded(object obj)
        {
            // The load parameter must be a WebSelectType; any other type, including null, makes
            // this cast throw.
            this.WebSelectTypeWay = (WebSelectType)(obj);

            base.OnPageLoaded(obj);
        }

        //继续
        private void Exec_ContinueBtnCommand()
        {
            var runningState= new RunningState();

            runningState.WebDiskType = this.WebSelectTypeWay;

            {
                switch (this.WebSelectTypeWay)
                {
                    case WebSelectType.GoogleDrive:
                        {
                            // Google Drive's sign-in starts in the authorisation dialog; the folder
                            // dialog waits for it and offers the drive's folders to tick.
                            if (GoToGoogleAuthDlg.ShowGoogleAuthDlg() != GoogleAuthResult.AuthSuccess)
                                return;
                            var folderDlg = Navigate.NavigateTo(PageToken.GDFolderDlg) as GDFolderDlgVM;
                            if (folderDlg?.SelectedFolderIds == null)
                                return;
                            runningState.Folders = folderDlg.SelectedFolderIds;
                            break;
                        }
                    case WebSelectType.OneDrive:
                        break;

                    default:
                        break;
                }

                //开始扫描
                // Signs in off the UI thread (the browser step may take minutes); once signed in,
                // the scan page gets the running state as its parameter.
                Task.Run(() => runningState.SignIn()).ContinueWith(signIn =>
                {
                    if (signIn.Result)
                        Invoke(() => Navigate.NavigateTo(PageToken.ScanPath, runningState));
                });
            }
        }

        //返回
        private void Exec_BackBtnCommand()
        {
            Navigate.GoBack();
        }

        /// <summary>
        /// 谷歌盘教程
        /// </summary>
        private void Exec_GoogleDriveTipsCommand()
        {
            WebSiteHelper.OpenWebSite("https://support.google.com/drive/answer/6375081");
        }
        /// <summary>
        /// 改变选择方式
        /// </summary>
        private void Exec_ChangeTypeCmd(object obj)
        {
            var typeStr = (obj as string);

            WebSelectType type;

            // If parsing fails, type becomes the enum's zero value, so an unknown or null string
            // quietly selects that default.
            Enum.TryParse(typeStr,out type);

            this.WebSelectTypeWay = type;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public CloudPathSelectVM()
        {
            this.ContinueBtnCommand = new DelegateCommand(Exec_ContinueBtnCommand);
            this.BackBtnCommand = new DelegateCommand(Exec_BackBtnCommand);
            this.ChangeTypeCmd = new DelegateCommand<object>(Exec_ChangeTypeCmd);
            this.GoogleDriveTipsCommand = new DelegateCommand(Exec_GoogleDriveTipsCommand);
        }
    }
}
