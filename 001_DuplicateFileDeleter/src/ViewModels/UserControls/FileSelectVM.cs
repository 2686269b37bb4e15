using DuplicateFileDeleter.Common.GA;
using DuplicateFileDeleter.Common;
using DuplicateFileDeleter.Enums;
using DuplicateFileDeleter.Enums.Base;
using DuplicateFileDeleter.Enums.PageToken;
using DuplicateFileDeleter.Models.UserControls;
using TS.MvvmLight.Command;

namespace DuplicateFileDeleter.ViewModels.UserControls
{
    /// <summary>
    /// Page model for the file-selection page (music and photos): the user picks folders, and
    /// Start opens the scan page.
    /// </summary>
    public class FileSelectVM : PageVMBase
    {
        public DelegateCommand StartBtnCommand { get; private set; }

        /// <summary>
        /// The folders to search for duplicate music and photos.
        /// </summary>
        public FolderSelectModel FolderSelect { get; } = new FolderSelectModel(LocalPathSelectType.Media);

        private void StartBtnCommandHandler()
        {
            // The scan page gets the folders and the media mode as its parameter.
            Navigate.NavigateTo(PageToken.ScanPath, FolderSelect);
        }
        public FileSelectVM()
        {
            StartBtnCommand = new DelegateCommand(StartBtnCommandHandler);
        }
    }
}
