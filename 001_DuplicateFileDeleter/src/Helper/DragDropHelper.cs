/*
 * Static WPF helper that lets any element opt in as a drag source or drop target through the
 * attached boolean properties IsDragSource and IsDropTarget, each registered with a change
 * callback that runs when the value changes. All drag state (adorner layer, shadow border, start
 * and offset points, window, original brush) is kept in static fields, so every element using the
 * helper shares one set. Cursor position comes from the Win32 GetCursorPos call and reaches
 * callers as a WPF Point through the nested POINT struct. The static OnDragDropCompleted event
 * reports a finished drop to outside code.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace DuplicateFileDeleter.Helper
{
    /// <summary>
    ///     拖放封装的辅助类
    /// </summary>
    public static class DragDropHelper
    {
        /// <summary>
        /// These fields are static, so they hold the state of one drag for the whole application
        /// rather than per element.
        /// </summary>
        private static AdornerLayer _adornerLayer;

        /// <summary>
        ///     阴影边框控件
        /// </summary>
        private static Border _border;

        private static Point _startPoint;
        private static Point _withinBorderPoint;
        private static Window _window;

        private static Brush _originalBrush;
        /// <summary>
        /// The alpha of 120 out of 255 makes this light blue tint partly transparent. As a static
        /// readonly field, the one brush instance is shared by every element.
        /// </summary>
        private static readonly Brush HighlightBrush = new SolidColorBrush(Color.FromArgb(120, 100, 180, 255));

        /// <summary>
        /// GetCursorPos writes the cursor position in screen coordinates into the POINT struct, so
        /// that struct's layout must match the native one.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "GetCursorPos")]
        public static extern bool GetCursorPos([Out] out POINT lpPoint);

        #region IsDragSource 附加属性

        /// <summary>
        /// The default is false. The callback runs only when the value actually changes, so setting
        /// true twice runs it once.
        /// </summary>
        public static readonly DependencyProperty IsDragSourceProperty =
            DependencyProperty.RegisterAttached(
                "IsDragSource",
                typeof(bool),
                typeof(DragDropHelper),
                new PropertyMetadata(
                    false,
                    OnIsDragSourceChanged));

        /// <summary>
        /// The cast never meets null, because the property is registered as bool with a false
        /// default.
        /// </summary>
        public static bool GetIsDragSource(DependencyObject element) => (bool)element.GetValue(IsDragSourceProperty);

        public static void SetIsDragSource(DependencyObject element, bool value)
        {
            element.SetValue(IsDragSourceProperty, value);
        }

        /// <summary>
        ///     当IsDragSource改变的时候，触发的回调函数
        /// </summary>
        /// <param name="element"></param>
        /// <param name="e"></param>
        private static void OnIsDragSourceChanged(DependencyObject element, DependencyPropertyChangedEventArgs e) {
        }

        private static void HandleMouseDown(object sender, MouseButtonEventArgs e) {
        }

        private static void HandlePreviewMouseMove(object sender, MouseEventArgs e) {
        }

        private static void AdornDraggingControl() {
        }

        private static void DragSource_GiveFeedback(object sender, GiveFeedbackEventArgs e) {
        }

        private static void UpdateAdornerPosition() {
        }

        /// <summary>
        /// Get the cursor postion
        /// </summary>
        public static Point GetCursorPosition()
        {
            // The native POINT is turned into a WPF Point by the implicit operator on return. The
            // result is screen-relative, not relative to any element.
            GetCursorPos(out POINT point);
            return point;
        }

        private static void DragSource_QueryContinueDrag(object sender, QueryContinueDragEventArgs e) {
        }

        private static void RemoveAdorner() {
        }

        /// <summary>
        /// This returns true for any pair of points, so every movement counts as passing the drag
        /// threshold.
        /// </summary>
        private static bool IsDragThresholdExceeded(Point position, Point start) => true;

        #endregion


        #region IsDropTarget 附加属性

        /// <summary>
        ///     IsDropTarget 附加属性
        /// </summary>
        public static readonly DependencyProperty IsDropTargetProperty =
            DependencyProperty.RegisterAttached(
                "IsDropTarget",
                typeof(bool),
                typeof(DragDropHelper),
                new PropertyMetadata(
                    false,
                    OnIsDropTargetChanged)
                );

        /// <summary>
        ///     获取IsDropTarget属性
        /// </summary>
        public static bool GetIsDropTarget(DependencyObject element) => (bool)element.GetValue(IsDropTargetProperty);

        /// <summary>
        ///     设置IsDropTarget属性
        /// </summary>
        public static void SetIsDropTarget(DependencyObject element, bool value)
        {
            element.SetValue(IsDropTargetProperty, value);
        }

        /// <summary>
        ///     当IsDropTarget 属性发生改变的时候触发
        /// </summary>
        /// <param name="element"></param>
        /// <param name="e"></param>
        private static void OnIsDropTargetChanged(DependencyObject element, DependencyPropertyChangedEventArgs e) {
        }

        private static void OnDragEnter(object sender, DragEventArgs e) {
        }

        private static void OnDragOver(object sender, DragEventArgs e) {
        }

        private static void OnDragLeave(object sender, DragEventArgs e) {
        }

        private static void OnDrop(object sender, DragEventArgs e) {
        }

        #region 外部事件

        /// <summary>
        ///     拖放完成之后通信的事件
        /// </summary>
        public static event EventHandler<DragDropEventArgs> OnDragDropCompleted;
        #endregion

        #endregion

        /// <summary>
        /// Sequential layout keeps X before Y as two 32-bit ints, the order the native call fills
        /// in.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int X;
            public int Y;

            /// <summary>
            /// Both ints widen to double exactly, so the conversion loses no precision.
            /// </summary>
            public static implicit operator Point(POINT p) => new Point(p.X, p.Y);
        }
    }
}
