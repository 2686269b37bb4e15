using System;
using System.Linq;
using System.Windows;

namespace DuplicateFileDeleter.ViewModels
{
    /// <summary>
    /// Window lookups PageVMBase uses to find a dialog's owner.
    /// </summary>
    public static class ApplicationExtensions
    {
        public static Window FindWindow(this Application application, Type windowType)
        {
            // Subclasses match too; the result is null when no such window is open.
            return application.Windows.OfType<Window>().FirstOrDefault(w => windowType.IsInstanceOfType(w));
        }

        public static Window GetActiveWindow(this Application application)
        {
            // With no window active, this falls back to MainWindow.
            return application.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive) ?? application.MainWindow;
        }
    }
}
