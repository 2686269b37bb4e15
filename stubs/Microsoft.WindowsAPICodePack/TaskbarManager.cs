// Stand-in for the outside WindowsAPICodePack TaskbarManager: shows progress on the main window's
// taskbar button through WPF's TaskbarItemInfo.
using System.Windows;
using System.Windows.Shell;

namespace Microsoft.WindowsAPICodePack.Taskbar
{
    public enum TaskbarProgressBarState
    {
        NoProgress = 0,
        Indeterminate = 1,
        Normal = 2,
        Error = 4,
        Paused = 8
    }

    public class TaskbarManager
    {
        public static TaskbarManager Instance { get; } = new TaskbarManager();

        /// <summary>
        /// Only stored here, whereas the Code Pack's TaskbarManager sets the process's application
        /// ID from it.
        /// </summary>
        public string ApplicationId { get; set; }

        public void SetProgressState(TaskbarProgressBarState state)
        {
            OnMainWindow(info => info.ProgressState =
                state == TaskbarProgressBarState.Indeterminate ? TaskbarItemProgressState.Indeterminate :
                state == TaskbarProgressBarState.Normal ? TaskbarItemProgressState.Normal :
                state == TaskbarProgressBarState.Error ? TaskbarItemProgressState.Error :
                state == TaskbarProgressBarState.Paused ? TaskbarItemProgressState.Paused : TaskbarItemProgressState.None);
        }

        public void SetProgressValue(int currentValue, int maximumValue)
        {
            if (maximumValue > 0) OnMainWindow(info => info.ProgressValue = (double)currentValue / maximumValue);
        }

        private static void OnMainWindow(System.Action<TaskbarItemInfo> change)
        {
            Application.Current?.Dispatcher.Invoke(() =>
            {
                var window = Application.Current.MainWindow;
                if (window == null) return;
                change(window.TaskbarItemInfo ?? (window.TaskbarItemInfo = new TaskbarItemInfo()));
            });
        }
    }
}
