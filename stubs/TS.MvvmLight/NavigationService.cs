// Stand-in for the outside TS.MvvmLight navigation service: tokens registered with view-model factories,
// NavigateTo and GoBack. Showing what a token names is the program's part: it sets Show, which returns true
// for a page (kept in the back history) and false for a dialog.
using System;
using System.Collections.Generic;
using TS.MvvmLight.Ioc;

namespace TS.MvvmLight.Views
{
    public class NavigationService<T>
    {
        private readonly Dictionary<T, Func<object>> _factories = new Dictionary<T, Func<object>>();
        private readonly Stack<KeyValuePair<T, object>> _history = new Stack<KeyValuePair<T, object>>();

        public static NavigationService<T> GetInstance() => SimpleIoc.Default.GetInstance<NavigationService<T>>();

        /// <summary>Shows a token's view model with the parameter; true when it is a page.</summary>
        public Func<T, object, object, bool> Show { get; set; }

        public T CurrentPageKey { get; private set; }

        public object CurrentViewModel { get; private set; }

        public void Register(T token, Func<object> createViewModel) { _factories[token] = createViewModel; }

        public object NavigateTo(T token, object parameter = null)
        {
            if (!_factories.TryGetValue(token, out Func<object> create))
                throw new ArgumentException("No page is registered for " + token, nameof(token));
            object viewModel = create();
            SimpleIoc.Default.SetInstance(viewModel.GetType(), viewModel);
            if (Show == null || Show(token, viewModel, parameter))
            {
                if (CurrentViewModel != null) _history.Push(new KeyValuePair<T, object>(CurrentPageKey, CurrentViewModel));
                CurrentPageKey = token;
                CurrentViewModel = viewModel;
            }
            return viewModel;
        }

        public void GoBack()
        {
            if (_history.Count == 0) return;
            KeyValuePair<T, object> previous = _history.Pop();
            CurrentPageKey = previous.Key;
            CurrentViewModel = previous.Value;
            SimpleIoc.Default.SetInstance(previous.Value.GetType(), previous.Value);
            Show?.Invoke(previous.Key, previous.Value, null);
        }
    }
}
