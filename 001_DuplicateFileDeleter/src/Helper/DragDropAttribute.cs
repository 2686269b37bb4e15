/*
 * Attached WPF properties that turn an element into a file-drop target: setting IsOpen to true
 * enables AllowDrop and hooks preview drag handlers, and Filter holds semicolon-separated patterns
 * checked on drop. The element's ancestor window is looked up, and one ElevatedFileDroperUtil is
 * kept per native window handle in a static concurrent dictionary. All elements in that window
 * share it, and it is removed and disposed when the window closes. IsOpen should be set after
 * Filter, as the usage note above shows.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace DuplicateFileDeleter.Helper
{
    //在拖放开始前设置以下属性：
    //DragDropAttribute.SetIsOpen(element, true);//表示允许拖放 
    //DragDropAttribute.SetFilter(element, ".txt;.xml;.jpg;.png");//表示允许拖放的文件类型

    public partial class DragDropAttribute
    {
        /// <summary>
        /// Read-only attached Id, registered through a private key so only this class can assign
        /// it; GetId reads it.
        /// </summary>
        private static readonly DependencyPropertyKey IdPropertyKey = DependencyProperty.RegisterAttachedReadOnly("Id", typeof(string), typeof(DependencyObject), new PropertyMetadata((object)null));
        public static DependencyProperty IdProperty = IdPropertyKey.DependencyProperty;
        /// <summary>
        /// Defaults to false; every change goes through GlobalCallbackMethod, which is where
        /// handlers are attached or detached.
        /// </summary>
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.RegisterAttached("IsOpen", typeof(bool), typeof(DependencyObject), new PropertyMetadata(false, new PropertyChangedCallback(GlobalCallbackMethod)));
        /// <summary>
        /// Defaults to an empty string, which the drop handler treats as "no filtering".
        /// </summary>
        public static readonly DependencyProperty FilterProperty = DependencyProperty.Register("Filter", typeof(string), typeof(DependencyObject), new PropertyMetadata(""));

        // Key:对话框，Value:拖拽管理部分
        private static ConcurrentDictionary<IntPtr, ElevatedFileDroperUtil> _windowDictionary = new ConcurrentDictionary<IntPtr, ElevatedFileDroperUtil>();

        public static string GetId(DependencyObject element)
        {
            return (string)element.GetValue(IdProperty);
        }

        public static void SetIsOpen(DependencyObject element, bool value)
        {
            element.SetValue(IsOpenProperty, value);
        }

        public static bool GetIsOpen(DependencyObject element)
        {
            return (bool)element.GetValue(IsOpenProperty);
        }

        public static void SetFilter(DependencyObject element, string value)
        {
            element.SetValue(FilterProperty, value);
        }

        public static string GetFilter(DependencyObject element)
        {
            return (string)element.GetValue(FilterProperty);
        }

        //修改了属性值触发
        private static void GlobalCallbackMethod(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            var newValue = e.NewValue;
            // Only FrameworkElements can take AllowDrop and the preview drag events, so other
            // objects are ignored.
            var theControl = element as FrameworkElement;
            if (theControl == null) return;
            // Re-setting the same value does nothing, so handlers are not added twice by a
            // repeated true.
            if (newValue == null || newValue.Equals(e.OldValue)) return;
            if ((bool)newValue) AttchedEvents(theControl);
            else DettchedEvents(theControl);
        }

        // 为文件层的可视元素安装拖拽相关的回调
        private static void AttchedEvents(FrameworkElement theControl)
        {
            typeof(DragDropAttribute).Log().Info("帮助文件层拖拽区域绑定监听事件");
            // IsOpen is checked again here because this method reads the element's current value
            // rather than trusting the caller.
            bool isOpen = (bool)theControl.GetValue(IsOpenProperty);
            if (isOpen == false)
            {
                return;
            }
            var dropArea = theControl;
            //接收拖放
            dropArea.AllowDrop = true;
            ElevatedFileDroperUtil dropper = null;//文件拖放信息
            // The dropper is shared per window, so the element must already sit in a window's
            // visual tree for one to be created or reused.
            var window = PublishHelper.FindAncestor<System.Windows.Window>(dropArea);
            if (window != null)
            {
                IntPtr handle = new System.Windows.Interop.WindowInteropHelper(window).Handle;

                // The first element in a window creates the dropper and registers cleanup on
                // Closed; later elements in the same window reuse the stored instance.
                if (_windowDictionary.ContainsKey(handle) == false)
                {
                    typeof(DragDropAttribute).Log().Info("创建ElevatedFileDroperUtil");
                    dropper = new ElevatedFileDroperUtil();
                    _windowDictionary.AddOrUpdate(handle, dropper, (_, __) => dropper);
                    window.Closed += (sender, e) =>
                    {
                        ElevatedFileDroperUtil closedDropper = null;
                        while (_windowDictionary.TryRemove(handle, out closedDropper) == false) ;
                        closedDropper.Dispose();
                        typeof(DragDropAttribute).Log().Info("回收ElevatedFileDroperUtil");
                    };
                }
                else dropper = _windowDictionary[handle];
            }

            //拖入时
            dropArea.PreviewDragOver += Dropper_PreviewDragOver;

            //拖拽完成时的处理
            dropArea.PreviewDrop += Dropper_PreviewDrop;
        }

        /// <summary>
        /// Returns a handler that passes a non-null element list on to the dropper's SetControl and
        /// ignores a null list.
        /// </summary>
        private static EventHandler<List<FrameworkElement>> CreateSetControlHandler(Window window, ElevatedFileDroperUtil dropper)
        {
            return (sender, e) =>
            {
                typeof(DragDropAttribute).Log().Info("获取所有元素");
                if (e == null) return;
                dropper.SetControl(e);
            };
        }

        private static void Dropper_PreviewDrop(object sender, DragEventArgs e)
        {
            typeof(DragDropAttribute).Log().Info("---- 触发拖拽完成事件 ----");

            // Drags that carry no file paths (plain text, for instance) are logged and left alone.
            if (e.Data.GetDataPresent(System.Windows.DataFormats.FileDrop) == false)
            {
                typeof(DragDropAttribute).Log().Info("没有文件");
                return;
            }
            string[] fileNames = (string[])e.Data.GetData(DataFormats.FileDrop);
            typeof(DragDropAttribute).Log().Info(string.Join("\r\n", fileNames));
            // 返回文件或文件夹的路径数组
            var filters = GetFilter(sender as DependencyObject)?.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            // An unset (empty) filter lets every file through.
            if (filters != null && filters.Length > 0)
            {
                try
                {
                    // Each filter entry is used as a regular expression matched anywhere in the
                    // lower-cased path. For example, ".txt" keeps "d:\notes.txt", and a path is
                    // kept if any entry matches.
                    fileNames = fileNames.Where(
                            fileName => filters.Any(s => new System.Text.RegularExpressions.Regex(s)
                            .IsMatch(fileName.ToLower()))).ToArray();
                }
                catch (ArgumentNullException ex)
                {
                    // Only ArgumentNullException is caught; when it is, the unfiltered list stays
                    // in place. Other exceptions from the Regex constructor propagate.
                    typeof(DragDropAttribute).Log().Info("匹配过滤器出错, ex={0}", ex.StackTrace);
                }
            }

            // An empty result after filtering is logged and the method returns.
            if (fileNames.Length == 0)
            {
                typeof(DragDropAttribute).Log().Info("无满足过滤器的文件");
                return;
            }
        }

        //拖动文件悬浮时更新鼠标信息
        private static void Dropper_PreviewDragOver(object sender, DragEventArgs e)
        {
        }

    }
}
