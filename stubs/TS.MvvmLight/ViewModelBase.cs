// Stand-in for the outside TS.MvvmLight view-model base: hands on to MvvmLight's ViewModelBase and adds the
// property bag (Get/Set by caller name), the command cache (GetCommand) and the window calls (CloseWindow,
// Closing, BndEventToCtrl) the view models make.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace TS.MvvmLight
{
    public class ViewModelBase : GalaSoft.MvvmLight.ViewModelBase
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        private readonly Dictionary<object, object> _commands = new Dictionary<object, object>();

        protected T Get<T>([CallerMemberName] string propertyName = null)
        {
            return _values.TryGetValue(propertyName, out object value) ? (T)value : default(T);
        }

        protected T Get<T>(T defaultValue, [CallerMemberName] string propertyName = null)
        {
            return _values.TryGetValue(propertyName, out object value) ? (T)value : defaultValue;
        }

        protected bool Set<T>(T value, [CallerMemberName] string propertyName = null)
        {
            if (_values.TryGetValue(propertyName, out object old) && Equals(old, value)) return false;
            _values[propertyName] = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        /// <summary>Sets the value and, when it changed, calls onChanged with the old value.</summary>
        protected bool Set<T>(T value, Action<T> onChanged, [CallerMemberName] string propertyName = null)
        {
            T old = Get<T>(propertyName);
            if (!Set(value, propertyName)) return false;
            onChanged?.Invoke(old);
            return true;
        }

        protected TCommand GetCommand<TCommand>(object key, Func<object, TCommand> create)
        {
            if (!_commands.TryGetValue(key, out object command))
            {
                command = create(key);
                _commands[key] = command;
            }
            return (TCommand)command;
        }

        /// <summary>The window bound by LOADED; typed object so that no WPF type loads with the class.</summary>
        private object _window;

        /// <summary>Raised while the window showing this view model closes, once LOADED is bound.</summary>
        public event Action Closing;

        /// <summary>Closes the window showing this view model (the one whose DataContext it is).</summary>
        public void CloseWindow()
        {
            (_window as Window ?? FindWindow())?.Close();
        }

        /// <summary>
        /// Binds (true) or unbinds (false) an event of the window showing this view model: LOADED passes its
        /// closing on as Closing. The other events have no counterpart in a plain WPF window.
        /// </summary>
        public void BndEventToCtrl(EVENT_COMMAND command, bool bind, string uid)
        {
            if (command != EVENT_COMMAND.LOADED) return;
            if (_window is Window bound) bound.Closing -= OnWindowClosing;
            Window window = bind ? FindWindow() : null;
            if (window != null) window.Closing += OnWindowClosing;
            _window = window;
        }

        private Window FindWindow()
        {
            return Application.Current?.Windows.OfType<Window>().FirstOrDefault(window => window.DataContext == this);
        }

        private void OnWindowClosing(object sender, CancelEventArgs e)
        {
            Closing?.Invoke();
        }
    }
}
