using System;
using System.Threading.Tasks;
using System.Windows;

namespace DuplicateFileDeleter.Helper
{
    /// <summary>
    /// Runs work on the UI thread.
    /// </summary>
    public static class UIDispatcher
    {
        /// <summary>
        /// Queues the action on the UI thread; without an application it runs at once.
        /// </summary>
        public static Task EnvokeOnUIThreadAsync(Action action)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null)
            {
                action();
                return Task.CompletedTask;
            }
            return dispatcher.InvokeAsync(action).Task;
        }
    }
}
