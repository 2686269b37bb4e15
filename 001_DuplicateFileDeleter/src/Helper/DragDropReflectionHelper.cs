using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace DuplicateFileDeleter.Helper
{
    public static class DragDropReflectionHelper
    {
        /// <summary>
        /// Lazy defers the reflection lookup until first use; if the non-public method is not
        /// found, Value is null and Invoke throws.
        /// </summary>
        private static readonly Lazy<MethodInfo>     RegisterDragDrop = new Lazy<MethodInfo>(
            () => typeof(System.Windows.DragDrop).GetMethod(
                "RegisterDropTarget",
                BindingFlags.Static | BindingFlags.NonPublic));

        private static readonly Lazy<MethodInfo>     RevokeDragDrop = new Lazy<MethodInfo>(
            () => typeof(System.Windows.DragDrop).GetMethod(
                "RevokeDropTarget",
                BindingFlags.Static | BindingFlags.NonPublic));

        [DllImport("User32.dll")]
        private static extern IntPtr GetAncestor(IntPtr hwnd, uint gaFlags);

        /// <summary>
        ///     允许窗口拖拽文件
        /// </summary>
        public static void RegisterDropTarget(IntPtr hwnd)
        {
            // Static method, so the invoke target is null; the handle is the only argument.
            RegisterDragDrop.Value.Invoke(null, new object[] { hwnd });
        }

        /// <summary>
        ///     取消窗口拖拽文件
        /// </summary>
        /// <param name="hwnd"></param>
        public static void RevokeDropTarget(IntPtr hwnd)
        {
            RevokeDragDrop.Value.Invoke(null, new object[] { hwnd });
        }

        /// <summary>
        ///     重新设置一下窗口的拖拽事件
        /// </summary>
        public static void ReRegisterWindowDropTarget(Window window)
        {
            // A loaded window is registered again at once. Before the window loads its handle may
            // still be zero; registration then waits for Loaded, and each such call adds another
            // handler.
            RevokeDropTarget(new WindowInteropHelper(window).Handle);
            if (window.IsLoaded)
            {
                RegisterDropTarget(new WindowInteropHelper(window).Handle);
            }
            else
            {
                window.Loaded += (s, e) => RegisterDropTarget(new WindowInteropHelper(window).Handle);
            }
        }

        /// <summary>
        ///     重新设置一下窗口的拖拽事件（用于Popup控件）
        /// </summary>
        /// <param name="hwnd"></param>
        public static void ReRegisterDropTarget(IntPtr hwnd)
        {
            // Revoking first keeps a handle from being registered twice.
            RevokeDropTarget(hwnd);
            RegisterDropTarget(hwnd);
        }

        public static void ReRegisterElementDropTarget(FrameworkElement element)
        {
            // Re-registers the window that holds the element.
            var interopHelper = new WindowInteropHelper(Window.GetWindow(element));
            ReRegisterDropTarget(interopHelper.Handle);
        }
    }
}
