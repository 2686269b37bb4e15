using System.Runtime.CompilerServices;
using DuplicateFileDeleter.Common;
using DuplicateFileDeleter.Common.GA;
using DuplicateFileDeleter.Enums.PageToken;
using TS.MvvmLight.Command;
using DuplicateFileDeleter.Enums;
using DuplicateFileDeleter.Enums.Base;

namespace DuplicateFileDeleter.ViewModels.UserControls
{
    public class SimilarSelectVM : PageVMBase
    {
        public DelegateCommand StartBtnCommand { get; private set; }

        private void StartBtnCommandHandler()
        {
            Navigate.NavigateTo(PageToken.SimilarImagePage);
        }
        public SimilarSelectVM()
        {
            StartBtnCommand = new DelegateCommand(StartBtnCommandHandler);
        }
    }
}
