// Stand-in for the outside TS.MvvmLight commands: ICommand over delegates, with Subscribe adding more handlers.
using System;
using System.Windows.Input;

namespace TS.MvvmLight.Command
{
    public class DelegateCommand : ICommand
    {
        private Action<object> _execute;
        private readonly Func<object, bool> _canExecute;

        public DelegateCommand() { }

        public DelegateCommand(Action execute) { Subscribe(execute); }

        public DelegateCommand(Action<object> execute, Func<object, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Subscribe(Action execute) { _execute += o => execute?.Invoke(); }

        public bool CanExecute(object parameter) => _canExecute?.Invoke(parameter) ?? true;

        public void Execute(object parameter) { _execute?.Invoke(parameter); }
    }

    public class DelegateCommand<T> : ICommand
    {
        private Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public DelegateCommand() { }

        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Subscribe(Action<T> execute) { _execute += execute; }

        public bool CanExecute(object parameter) => _canExecute?.Invoke(Cast(parameter)) ?? true;

        public void Execute(object parameter) { _execute?.Invoke(Cast(parameter)); }

        private static T Cast(object parameter) => parameter is T value ? value : default(T);
    }
}
