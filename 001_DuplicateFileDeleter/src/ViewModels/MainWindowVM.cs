using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DuplicateFileDeleter.Dialogs;
using DuplicateFileDeleter.Enums.Base;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Models.Windows;
using TS.MvvmLight.Command;

namespace DuplicateFileDeleter.ViewModels
{
    /// <summary>
    /// The main window's view model: shows each page the navigation service opens in the content area
    /// (its view comes from the page view model's DataTemplate in App.xaml) and opens dialog tokens as
    /// modal windows owned by the main window.
    /// </summary>
    public class MainWindowVM : VMBase
    {
        /// <summary>
        /// The dialog windows, by token: each made from the navigation parameter.
        /// </summary>
        private static readonly Dictionary<PageToken, Func<object, Window>> Dialogs = new Dictionary<PageToken, Func<object, Window>>
        {
            { PageToken.ExcludePathDlg, p => new ExcludePathDialog() },
            { PageToken.ErrorPathDlg, p => new ErrorPathDialog() },
            { PageToken.FileTypeDlg, p => p is FileCategory category ? new FileTypeDialog(category) : new FileTypeDialog() },
            { PageToken.GDFolderDlg, p => new GoogleDriveFolderDlg() },
            { PageToken.MonitorDlg, p => new MonitorDialog() },
            { PageToken.MonitorMsgDlg, p => new MonitorMessageDlg(p as string) },
            { PageToken.FileScanSettingDlg, p => new FileScanSettingDialog() },
            { PageToken.OpenSelectFile, p => new OpenSelectFileDialog() },
        };

        /// <summary>
        /// The shell state: the page shown and the token before it.
        /// </summary>
        public MainModel Main { get; } = new MainModel();

        /// <summary>
        /// Opens the page or dialog its parameter names.
        /// </summary>
        public DelegateCommand<object> NavigateCmd { get; }

        /// <summary>
        /// Returns to the page shown before.
        /// </summary>
        public DelegateCommand GoBackCmd { get; }

        public MainWindowVM()
        {
            this.NavigateCmd = new DelegateCommand<object>(o => this.Navigate.NavigateTo((PageToken)Enum.Parse(typeof(PageToken), o.ToString())));
            this.GoBackCmd = new DelegateCommand(() => this.Navigate.GoBack());
            if (IsInDesignModeStatic) return;
            this.Navigate.Show = this.Show;
            this.Navigate.NavigateTo(PageToken.HomePage);
        }

        /// <summary>
        /// Shows what a token names; true when it is a page of the content area.
        /// </summary>
        private bool Show(PageToken token, object viewModel, object parameter)
        {
            PageVMBase page = viewModel as PageVMBase;
            if (Dialogs.TryGetValue(token, out Func<object, Window> createDialog))
            {
                Window dialog = createDialog(parameter);
                dialog.DataContext = viewModel;
                if (viewModel is OpenSelectFileDlgVM fileDialog) fileDialog.ShowScanFileInfo = parameter as Models.ScanFileInfo;
                if (page != null)
                {
                    page.View = dialog;
                    dialog.Loaded += (s, e) => page.ExecutePageLoaded.Execute(parameter);
                }
                dialog.Owner = App.WindowMain;
                dialog.ShowDialog();
                return false;
            }
            if (!(page?.View is UserControl view))
            {
                DataTemplate template = Application.Current?.TryFindResource(new DataTemplateKey(viewModel.GetType())) as DataTemplate;
                if (template == null) return false;
                view = (UserControl)template.LoadContent();
                view.DataContext = viewModel;
                if (page != null)
                {
                    page.View = view;
                    // The page loads with its parameter once; coming back to it (GoBack) keeps its state.
                    RoutedEventHandler loaded = null;
                    loaded = (s, e) => { view.Loaded -= loaded; page.ExecutePageLoaded.Execute(parameter); };
                    view.Loaded += loaded;
                }
            }
            this.Main.PreviousPageToken = this.Main.CurrentPageToken;
            this.Main.CurrentPageToken = token;
            this.Main.Content = view;
            return true;
        }
    }
}
