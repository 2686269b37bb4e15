/*
 * Event data for a drag-and-drop: the dropped object and its target UIElement, both set once by
 * the constructor and only read afterwards.
 */
using System;
using System.Windows;

namespace DuplicateFileDeleter.Helper
{
    public class DragDropEventArgs : EventArgs
    {
        private readonly object _Data;
        private readonly UIElement _Target;
        public object Data { get { return _Data; } }
        public UIElement Target { get { return _Target; } }
        public DragDropEventArgs(object data, UIElement target)
        {
            this._Data = data;
            this._Target = target;
        }
    }
}
