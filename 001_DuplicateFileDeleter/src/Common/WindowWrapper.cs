/*
 * Adapts a native window handle to the Windows Forms IWin32Window interface, so WinForms APIs that
 * take an IWin32Window can accept a WPF Window. The handle is either given directly or read from
 * the window through WindowInteropHelper.
 */
using System;
using System.Windows;
using System.Windows.Interop;


namespace DuplicateFileDeleter.Common
{
    public class WindowWrapper : System.Windows.Forms.IWin32Window
    {

        public IntPtr Handle { get; private set; }

        public WindowWrapper(IntPtr handle)
        {
            Handle = handle;
        }

        public WindowWrapper(Window window)
        {
            Handle = GetHandle(window);
        }
        public IntPtr GetHandle(Window window)
        {
            // The handle is read once, at construction. A window whose native window has not been
            // created yet gives IntPtr.Zero.
            return new WindowInteropHelper(window).Handle;
        }

    }

}
