using DuplicateFileDeleter.Common;
using DuplicateFileDeleter.Enums;
using TS.MvvmLight.Command;
using DuplicateFileDeleter.Enums.PageToken;
using DuplicateFileDeleter.Common.GA;
using DuplicateFileDeleter.Models;
using DuplicateFileDeleter.Enums.Base;
using PageToken = DuplicateFileDeleter.Enums.Base.PageToken;
using DuplicateFileDeleter.Models.UserControls;

namespace DuplicateFileDeleter.ViewModels.UserControls
{
    /// <summary>
    /// Page model for the local-folder page: the user picks folders, and Start opens the scan page.
    /// </summary>
    public class LocalFolderSelectVM:PageVMBase
    {
        /// <summary>
        /// The folders to search for duplicate files of every kind.
        /// </summary>
        public FolderSelectModel FolderSelect { get; } = new FolderSelectModel(LocalPathSelectType.Normal);

        public DelegateCommand StartBtnCommand { get; private set; }

        public LocalFolderSelectVM()
        {
            // The scan page gets the folders and the normal mode as its parameter.
            StartBtnCommand = new DelegateCommand(() => Navigate.NavigateTo(PageToken.ScanPath, FolderSelect));
        }
    }
}
