using DuplicateFileDeleter.Common;
using DuplicateFileDeleter.Common.GA;
using DuplicateFileDeleter.Enums.PageToken;
using DuplicateFileDeleter.Enums;
using TS.MvvmLight.Command;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace DuplicateFileDeleter.ViewModels.UserControls
{
    public class ToolBoxSelectVM : PageVMBase
    {
        public DelegateCommand StartBtnCommand { get; private set; }

        private void StartBtnCommandHandler()
        {
            GACoreFunc(GaCategory.ToolBoxSelect, GaAction.StartClean);
            MainWindow.Instance.PageMgr.GoNextPageContext(PathChoicePageToken.ToolBoxSelectPage.ToString(),
                PathChoicePageToken.ToolBoxScanPage.ToString());
        }
        public ToolBoxSelectVM()
        {
            StartBtnCommand = new DelegateCommand(StartBtnCommandHandler);
        }
    }
}
