/*
 * Lets the user pick a local path mode and then opens the page for that mode. ChangeTypeCmd parses
 * its parameter's text as an integer and casts it to the mode, so it must set LocalPathType before
 * ScanStartBtnCommand runs for a page to open. Starting navigates first and then stores the mode
 * in ConfigMgr. BackBtnCommand returns to the previous page. LocalPathType raises no change
 * notice, so the view is not told when it changes.
 */
using DuplicateFileDeleter.Common;
using DuplicateFileDeleter.Common.GA;
using DuplicateFileDeleter.Enums;
using DuplicateFileDeleter.Enums.Base;
using DuplicateFileDeleter.Enums.PageToken;
using TS.MvvmLight.Command;

namespace DuplicateFileDeleter.ViewModels.UserControls
{
    public class PathTypeSelectVM : PageVMBase
    {
        private LocalPathSelectType _localPathType;
        public LocalPathSelectType LocalPathType
        {
            get { return _localPathType; }
            set { _localPathType = value; }
        }

        public DelegateCommand<object> ScanStartBtnCommand { get; private set; }

        public DelegateCommand BackBtnCommand { get; private set; }

        public DelegateCommand<object> ChangeTypeCmd { get; private set; }
        protected override void OnPageLoaded(object obj)
        {
        }

        /// <summary>
        /// The page is chosen from the mode, and only after that is the mode saved to config.
        /// </summary>
        private void ScanStartBtnCommandHandler(object parameter)
        {
            // Normal, Media and CloudDrives each lead to their page; any other value is still
            // saved but no page opens.
            if (LocalPathType == LocalPathSelectType.Normal)
            {
                Navigate.NavigateTo(PageToken.LocalFolderSelect);
            }
            else if (LocalPathType == LocalPathSelectType.Media)
            {
                Navigate.NavigateTo(PageToken.FileSelect);
            }
            else if (LocalPathType == LocalPathSelectType.CloudDrives)
            {
                // CloudDrives always opens the cloud page with OneDrive as its parameter.
                Navigate.NavigateTo(PageToken.CloudPathSelect, WebSelectType.OneDrive);
            }
            ConfigMgr.Instance.LocalPathSelectType = LocalPathType;
        }

        private void BackBtnCommandHandler()
        {
            Navigate.GoBack();
        }

        private void ChangeTypeCommandDoHandler(object parameter)
        {
            // parameter.ToString() must be integer text: a null parameter throws
            // NullReferenceException and non-numeric text throws FormatException, while a number
            // with no named mode is still cast and stored.
            LocalPathType = (LocalPathSelectType) (int.Parse(parameter.ToString()));
        }
        public PathTypeSelectVM()
        {
            ScanStartBtnCommand = new DelegateCommand<object>(ScanStartBtnCommandHandler);
            BackBtnCommand = new DelegateCommand(BackBtnCommandHandler);
            ChangeTypeCmd = new DelegateCommand<object>(ChangeTypeCommandDoHandler);
        }
    }
}
