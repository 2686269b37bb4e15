using DuplicateFileDeleter.Enums.Base;
using TS.MvvmLight.Command;

namespace DuplicateFileDeleter.ViewModels
{
    /// <summary>
    /// The start page: it leads to the duplicate-file search, the similar photos and the toolbox.
    /// Partial, so the members other screens read from it can stand in files of their own.
    /// </summary>
    public partial class HomePageVM : PageVMBase
    {
        public DelegateCommand DuplicateFilesCmd { get; }

        public DelegateCommand SimilarPhotosCmd { get; }

        public DelegateCommand ToolBoxCmd { get; }

        public HomePageVM()
        {
            this.DuplicateFilesCmd = new DelegateCommand(() => this.Navigate.NavigateTo(PageToken.PathTypeSelect));
            this.SimilarPhotosCmd = new DelegateCommand(() => this.Navigate.NavigateTo(PageToken.SimilarSelect));
            this.ToolBoxCmd = new DelegateCommand(() => this.Navigate.NavigateTo(PageToken.ToolBoxSelect));
        }
    }
}
