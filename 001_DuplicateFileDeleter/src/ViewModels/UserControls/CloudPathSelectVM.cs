using System;
using DuplicateFileDeleter.Enums;
using DuplicateFileDeleter.Enums.Base;
using NLog;
using TS.MvvmLight.Command;
using System.Windows;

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
            // The chosen drive type is recorded even when no backup path exists, though the state
            // is only sent on when a path is found.
            var runningState= new RunningState();

            var backUpPath = WebInfoService.GetBackupPath();

            runningState.WebDiskType = this.WebSelectTypeWay;

            // With an empty backup path nothing starts and no page change is sent, so the Continue
            // button has no visible effect.
            if (!string.IsNullOrEmpty(backUpPath))
            {
                switch (this.WebSelectTypeWay)
                {
                    case WebSelectType.GoogleDrive:
                        {
                            // Only Google Drive and Yandex start a manager; OneDrive and other
                            // values still move to the scan pages without starting any sync.
                            var client = new DuplicateFileApi.Client.GoogleDriveClient(WebInfoService.GetUserDir());

                            GoogleDriveManager.Instance.Start(client, backUpPath);
                            break;
                        }

                    case WebSelectType.YanDexDrive:
                            {
                                var client = new DuplicateFileApi.Client.YanDexClient();

                                YandexDriveManager.Instance.Start(client, backUpPath);
                                break;
                            }
                    case WebSelectType.OneDrive:
                        break;

                    default:
                        break;
                }

                //开始扫描
                // The scan page gets the running state as its parameter.
                Navigate.NavigateTo(PageToken.ScanPath, runningState);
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
            CommonService.GoToURL("https://support.google.com/drive/answer/6375081");
        }
        /// <summary>
        /// 改变选择方式
        /// </summary>
        private void Exec_ChangeTypeCmd(object obj)
        {
            var typeStr = (obj as string);

            WebSelectType type1;

            // If parsing fails, type1 becomes the enum's zero value, so an unknown or null string
            // quietly selects that default.
            Enum.TryParse(typeStr,out type1);

            this.WebSelectTypeWay = type1;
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
