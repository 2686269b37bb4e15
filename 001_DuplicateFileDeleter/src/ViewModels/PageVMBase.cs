/*
 * Base for page view models: it routes the page load and unload commands to overridable hooks,
 * tracks whether the page is shown or closed, and holds the page's view element. ShowWindow and
 * ShowDialog both get an owner from GetOwner, make that owner visible, and center the new window
 * on it, or on the screen when there is no owner. Close and Invoke act on View, so View must be
 * assigned before they do anything.
 */
using System;
using System.Windows;
using DuplicateFileDeleter.Enums.Base;
using TS.MvvmLight.Command;

namespace DuplicateFileDeleter.ViewModels
{
    /// <summary>
    /// 页面ViewModel基类
    /// </summary>
    public class PageVMBase : VMBase
    {
        private string _DisplayName;
        private UIElement _View;
        /// <summary>
        /// Starts as Unknown; only OnViewLoaded and Closed change it, because the setter is
        /// private.
        /// </summary>
        private ViewState _State = ViewState.Unknown;

        #region ICommand
        /// <summary>
        /// 页面加载
        /// </summary>
        public DelegateCommand<object> ExecutePageLoaded { get; }

        /// <summary>
        /// 页面不加载
        /// </summary>
        public DelegateCommand ExecutePageUnLoaded { get; }
        #endregion

        #region virtual
        /// <summary>
        /// 页面已加载
        /// </summary>
        protected virtual void OnPageLoaded(object obj)
        {
            _logger.Trace(string.Format("{0}界面已加载",this.GetType().ToString()));
        }

        /// <summary>
        /// 页面未加载
        /// </summary>
        protected virtual void OnPageUnLoaded()
        {
            
        }
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public PageVMBase()
        {
            // The loaded command passes its command parameter straight to OnPageLoaded, so
            // subclasses can read it by overriding that hook.
            this.ExecutePageLoaded = new DelegateCommand<object>(OnPageLoaded);
            this.ExecutePageUnLoaded = new DelegateCommand(OnPageUnLoaded);
        }

        /// <summary>
        /// 页面标题
        /// </summary>
        public string DisplayName
        {
            get { return _DisplayName; }
            set { _DisplayName = value; }
        }

        /// <summary>
        /// 页面
        /// </summary>
        public UIElement View
        {
            get { return _View; }
            set { _View = value; }
        }

        /// <summary>
        /// 页面状态
        /// </summary>
        public ViewState State
        {
            get { return _State; }
            private set { _State = value; }
        }

        /// <summary>
        /// 页面被加载
        /// </summary>
        public virtual void OnViewLoaded()
        {
            // Overrides should call this base so that State stays in step with the view.
            this.State = ViewState.Shown;
        }

        /// <summary>
        /// 页面被关闭
        /// </summary>
        public virtual void Closed()
        {
            this.State = ViewState.Closed;
        }

        /// <summary>
        /// 后台能否关闭
        /// </summary>
        public virtual bool CanClose()
        {
            return true;
        }

        /// <summary>
        /// 关闭页面窗口
        /// </summary>
        public void Close(bool? dialogResult = null)
        {
            // Only a Window view can be closed; a user control or null view makes this call do
            // nothing.
            if (this.View is Window window)
            {
                // Setting DialogResult is only allowed in WPF when the window was opened modally,
                // so pass a non-null result only for windows shown through ShowDialog.
                if (dialogResult == null) window.Close();
                else
                {
                    window.DialogResult = dialogResult.Value;
                    window.Close();
                }
            }
        }

        /// <summary>
        /// 后台线程调用UI线程
        /// </summary>
        public void Invoke(Action callback)
        {
            // With no View or dispatcher the callback is dropped. The call runs the callback on
            // the UI thread and waits up to two seconds for it to start; once it has started, the
            // call waits for it to finish.
            if (this.View != null && this.View.Dispatcher != null)
            {
                this.View.Dispatcher.Invoke(callback, TimeSpan.FromSeconds(2));
            }
        }

        /// <summary>
        /// 显示窗口
        /// </summary>
        public void ShowWindow(Window window, Type ownerType = null)
        {
            window.Owner = GetOwner(ownerType);
            if (window.Owner != null)
            {
                // A hidden owner is shown first, because centering on an owner that is not visible
                // would not place the window in view.
                if (window.Owner.Visibility != Visibility.Visible)
                {
                    window.Owner.Show();
                }
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else
            {
                window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            window.Show();
        }

        /// <summary>
        /// 获取模式窗口的所有者
        /// </summary>
        public Window GetOwner(Type ownerType)
        {
            Window win = null;
            if (ownerType != null)
            {
                // A type lookup is tried first; when no type is given or the lookup returns null,
                // the active window is used. The result is null if Application.Current is null.
                win = Application.Current?.FindWindow(ownerType);
            }
            if (win == null)
            {
                win= Application.Current?.GetActiveWindow();
            }
            return win;
        }

        /// <summary>
        /// 显示模式窗口
        /// </summary>
        public bool? ShowDialog(Window window, Type ownerType = null)
        {
            window.Owner = GetOwner(ownerType);
            if (window.Owner != null)
            {
                if (window.Owner.Visibility != Visibility.Visible)
                {
                    window.Owner.Show();
                }
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else
            {
                window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            // Blocks until the window closes, then returns its DialogResult.
            return window.ShowDialog();
        }
    }
}
