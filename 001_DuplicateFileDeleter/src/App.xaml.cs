using System.Windows;
using DuplicateFileDeleter.BLL;
using DuplicateFileDeleter.Helper;
using DuplicateFileDeleter.Models.Scan;
using DuplicateFileDeleter.Properties;
using DuplicateFileDeleter.ViewModels;

namespace DuplicateFileDeleter
{
    /// <summary>
    /// The application: its start window comes from App.xaml; these statics are what the other files read.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The main window, owner of the program's dialogs.
        /// </summary>
        public static Window WindowMain => Current?.MainWindow;

        /// <summary>
        /// The window dialogs return to.
        /// </summary>
        public static Window MainDialog => Current?.MainWindow;

        /// <summary>
        /// The background scan of the watched folders runs from the start when monitoring is on; the
        /// excluded folders and file types saved before are read back first.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            QKException.Act(Scan.LoadExceptFolders);
            QKException.Act(FileCategoryEx.Load);
            BackStageManager.Instance.RestartScan(MonitorMessageVM.ShowBackStageResult);
        }

        /// <summary>
        /// The disk page's settings are kept for the next run.
        /// </summary>
        protected override void OnExit(ExitEventArgs e)
        {
            Settings.Default.Save();
            base.OnExit(e);
        }
    }
}
