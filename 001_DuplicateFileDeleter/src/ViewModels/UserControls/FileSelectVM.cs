using DuplicateFileDeleter.Common.GA;
using DuplicateFileDeleter.Common;
using DuplicateFileDeleter.Enums;
using DuplicateFileDeleter.Enums.PageToken;
using DuplicateFileDeleter.Resources.Strings;
using TS.MvvmLight.Command;

namespace DuplicateFileDeleter.ViewModels.UserControls
{
    /// <summary>
    /// Page model for the file-selection page; its only action sends the analytics event and then
    /// opens the scan page.
    /// </summary>
    public class FileSelectVM : PageVMBase
    {
        public DelegateCommand StartBtnCommand { get; private set; }
        private void StartBtnCommandHandler()
        {
            // The analytics event is sent before navigation, so it is recorded even if the page
            // change fails.
            GACoreFunc(GaCategory.FileSelect, GaAction.StartClean);
            // The first token names the page being left and the second the page to open.
            MainWindow.Instance.PageMgr.GoNextPageContext(PathChoicePageToken.FileChoicePage.ToString(),
                PathChoicePageToken.ScanPage.ToString());
        }
        public FileSelectVM()
        {
            StartBtnCommand = new DelegateCommand(StartBtnCommandHandler);
        }
    }
}
