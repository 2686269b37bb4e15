using DuplicateFileDeleter.Common;
using DuplicateFileDeleter.Common.GA;
using DuplicateFileDeleter.Enums;
using DuplicateFileDeleter.Enums.Base;
using DuplicateFileDeleter.Enums.PageToken;
using TS.MvvmLight.Command;

namespace DuplicateFileDeleter.ViewModels.UserControls
{
    /// <summary>
    /// Page model where the user picks folder or media scanning; the pick is saved to config when a
    /// scan starts.
    /// </summary>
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
        /// The mode is logged first, then the page is chosen from it, and only after that is it
        /// saved to config.
        /// </summary>
        private void ScanStartBtnCommandHandler(object a)
        {
            GAFunc(GaEvent.FinderMode, LanguageManager.Instance.CurrentCultureInfo, LocalPathType.ToString());
            // Only Normal and Media lead to another page; any other value still gets logged and
            // saved but no page opens.
            if (LocalPathType == LocalPathSelectType.Normal)
            {
                MainWindow.Instance.PageMgr.GoNextPageContext(PathChoicePageToken.PathChoicePage.ToString(),
                    PathChoicePageToken.LocalFolderChoicePage.ToString());
            }
            else if (LocalPathType == LocalPathSelectType.Media)
            {
                MainWindow.Instance.PageMgr.GoNextPageContext(PathChoicePageToken.PathChoicePage.ToString(),
                    PathChoicePageToken.FileChoicePage.ToString());
            }
            // Saved even when no branch above matched, so config always reflects the last value
            // set here.
            ConfigMgr.Instance.LocalPathSelectType = LocalPathType;
        }

        private void BackBtnCommandHandler()
        {
            MainWindow.Instance.PageMgr.GoPreviousPageContext();
        }

        /// <summary>
        /// The command parameter must be the enum's integer value as text, e.g. "1"; anything not
        /// parseable as int throws here.
        /// </summary>
        private void ChangeTypeCommandDoHandler(object a)
        {
            // A number with no matching enum member is still accepted by the cast.
            LocalPathType = (LocalPathSelectType) (int.Parse(a.ToString()));
        }
        public PathTypeSelectVM()
        {
            ScanStartBtnCommand = new DelegateCommand<object>(ScanStartBtnCommandHandler);
            BackBtnCommand = new DelegateCommand(BackBtnCommandHandler);
            ChangeTypeCmd = new DelegateCommand<object>(ChangeTypeCommandDoHandler);
        }
    }
}
