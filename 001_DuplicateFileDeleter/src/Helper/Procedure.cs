using System.Windows;

namespace DuplicateFileDeleter.Helper
{
    /// <summary>
    /// Message boxes shown from any thread, on the UI thread.
    /// </summary>
    public static class Procedure
    {
        public static MessageBoxResult Show(string text, string caption, MessageBoxButton button, MessageBoxImage image)
        {
            var dispatcher = Application.Current?.Dispatcher;
            // With no dispatcher, or when already on the UI thread, the box shows at once with no
            // owner.
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                return MessageBox.Show(text, caption, button, image);
            }
            // Blocks the caller until the user answers; the main window owns the box.
            return dispatcher.Invoke(() => MessageBox.Show(Application.Current.MainWindow, text, caption, button, image));
        }
    }
}
