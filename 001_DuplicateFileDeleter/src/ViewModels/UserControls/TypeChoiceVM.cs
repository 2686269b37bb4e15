/*
 * Tracks which of two paths, music-and-photos or folders, the user has picked and opens the
 * matching page. SwitchCmd and OnPageLoaded both write TypeChoice.SelectType, and NextCmd reads it
 * through NextPage, so a pick must happen before Next for a page to open. SwitchCmd also sets the
 * title keys TitleCopy and TitleName, which raise change notices. OnPageLoaded sets only the type
 * and leaves the titles as they were.
 */
using DuplicateFileDeleter.Models.UserControls;
using TS.MvvmLight.Command;
using DuplicateFileDeleter.Enums.Base;
using DuplicateFileDeleter.Enums.PageToken;

namespace DuplicateFileDeleter.ViewModels.UserControls
{
    public class TypeChoiceVM : PageVMBase
    {
        /// <summary>
        /// Created once here; the setter can replace it but raises no change notice.
        /// </summary>
        private TypeChoiceModel _typeChoice = new TypeChoiceModel();

        public TypeChoiceVM()
        {
            SwitchCmd = new DelegateCommand<object>(SwitchCmdDoHandler);
            NextCmd = new DelegateCommand(NextCmdDoHandler);
        }

        public TypeChoiceModel TypeChoice
        {
            get { return _typeChoice; }
            set { _typeChoice = value; }
        }

        private string _titleCopy;

        public string TitleCopy
        {
            get { return _titleCopy; }
            set { _titleCopy = value; RaisePropertyChanged(); }
        }
        private string _titleName;

        public string TitleName
        {
            get { return _titleName; }
            set { _titleName = value; RaisePropertyChanged(); }
        }

        public DelegateCommand<object> SwitchCmd
        {
            get;
            private set;
        }

        /// <summary>
        /// Opens the page picked with SwitchCmd.
        /// </summary>
        public DelegateCommand NextCmd { get; private set; }

        private void SwitchCmdDoHandler(object parameter)
        {
            //设置点击按钮效果
            switch ((PathChoicePageToken)parameter)
            {
                case PathChoicePageToken.FileSelectPage:
                    TypeChoice.SelectType = PathChoicePageToken.FileSelectPage;
                    TitleCopy = "IDS_TITLE_COPY_MUSICS_AND_PHOTOS";
                    // SelectType was just set to FileSelectPage, so this always yields
                    // "IDS_COMMON_MUSICS".
                    TitleName = TypeChoice.SelectType == PathChoicePageToken.FileSelectPage ? "IDS_COMMON_MUSICS" : "IDS_COMMON_PHOTOS";
                    break;
                case PathChoicePageToken.LocalFolderSelectPage:
                    TypeChoice.SelectType = PathChoicePageToken.LocalFolderSelectPage;
                    TitleCopy = "IDS_TITLE_COPY_FOLDER";
                    // SelectType was just set to LocalFolderSelectPage, so this always yields
                    // IDS_TITLE_FOLDER_NAME.
                    TitleName = TypeChoice.SelectType == PathChoicePageToken.LocalFolderSelectPage ? "IDS_TITLE_FOLDER_NAME" : "IDS_TITLE_COPY_FOLDER";
                    break;
            }
        }

        private void NextCmdDoHandler()
        {
            NextPage();
        }
        //前进到下一个(本地磁盘/媒体位置)。
        private void NextPage()
        {
            // If SelectType holds neither of these values, NextCmd opens no page.
            switch (TypeChoice.SelectType)
            {
                case PathChoicePageToken.FileSelectPage:
                    //目标：musicandphoto页面
                    Navigate.NavigateTo(PageToken.FileSelect);
                    break;
                case PathChoicePageToken.LocalFolderSelectPage:
                    //目标：folder页面
                    Navigate.NavigateTo(PageToken.LocalFolderSelect);
                    break;
            }
        }
        protected override void OnPageLoaded(object obj)
        {
            // The parameter is matched by its text, so both the enum value and a string of the
            // same name work; null or any other text leaves SelectType unchanged.
            switch (obj?.ToString())
            {
                case "FileSelectPage":
                    TypeChoice.SelectType = PathChoicePageToken.FileSelectPage;
                    break;
                case "LocalFolderSelectPage":
                    TypeChoice.SelectType = PathChoicePageToken.LocalFolderSelectPage;
                    break;
            }
        }
    }
}
