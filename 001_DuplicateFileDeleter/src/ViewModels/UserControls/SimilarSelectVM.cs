/*
 * Page model for the similar-photo page, where Start opens the similar-image page. Unlike the
 * folder pages, which hand the whole FolderSelectModel to the scan page, it passes only
 * FolderSelect.Folders. The folder model is built in Media mode, as on the music-and-photo page.
 */
using System.Runtime.CompilerServices;
using DuplicateFileDeleter.Common;
using DuplicateFileDeleter.Common.GA;
using DuplicateFileDeleter.Enums.PageToken;
using TS.MvvmLight.Command;
using DuplicateFileDeleter.Enums;
using DuplicateFileDeleter.Enums.Base;
using DuplicateFileDeleter.Models.UserControls;

namespace DuplicateFileDeleter.ViewModels.UserControls
{
    public class SimilarSelectVM : PageVMBase
    {
        public DelegateCommand StartBtnCommand { get; private set; }

        /// <summary>
        /// The folders to search for similar photos.
        /// </summary>
        public FolderSelectModel FolderSelect { get; } = new FolderSelectModel(LocalPathSelectType.Media);

        private void StartBtnCommandHandler()
        {
            Navigate.NavigateTo(PageToken.SimilarImagePage, FolderSelect.Folders);
        }
        public SimilarSelectVM()
        {
            StartBtnCommand = new DelegateCommand(StartBtnCommandHandler);
        }
    }
}
