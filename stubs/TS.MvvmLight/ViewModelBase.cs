// Stand-in for the outside TS.MvvmLight view-model base: hands on to MvvmLight's ViewModelBase and adds the
// property bag (Get/Set by caller name) and the command cache (GetCommand) the view models call.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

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

        protected bool Set<T>(T value, [CallerMemberName] string propertyName = null)
        {
            if (_values.TryGetValue(propertyName, out object old) && Equals(old, value)) return false;
            _values[propertyName] = value;
            RaisePropertyChanged(propertyName);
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
    }
}
