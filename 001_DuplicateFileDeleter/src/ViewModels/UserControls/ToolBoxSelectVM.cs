/*
 * Page model for the toolbox page, whose only command, StartBtnCommand, opens the disk home page
 * with no parameter. The page takes no folders or mode, so nothing is read or saved before
 * navigating.
 */
using DuplicateFileDeleter.Common;
using DuplicateFileDeleter.Common.GA;
using DuplicateFileDeleter.Enums.PageToken;
using DuplicateFileDeleter.Enums;
using DuplicateFileDeleter.Enums.Base;
using TS.MvvmLight.Command;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace DuplicateFileDeleter.ViewModels.UserControls
{
    public class ToolBoxSelectVM : PageVMBase
    {
        public DelegateCommand StartBtnCommand { get; private set; }

        private void StartBtnCommandHandler()
        {
            Navigate.NavigateTo(PageToken.DiskHomePage);
        }
        public ToolBoxSelectVM()
        {
            StartBtnCommand = new DelegateCommand(StartBtnCommandHandler);
        }
    }
}
