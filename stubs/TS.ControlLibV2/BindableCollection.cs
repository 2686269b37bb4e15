// Stand-in for the outside TS.ControlLibV2 bindable list: an ObservableCollection that can run an action on
// each item and raise a property change (name "" refreshes every binding) after a batch of edits.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace TS.ControlLibV2.Extends
{
    public class BindableCollection<T> : ObservableCollection<T>
    {
        public BindableCollection() { }

        public BindableCollection(IEnumerable<T> items) : base(items) { }

        public void ForEach(Action<T> action)
        {
            foreach (T item in new List<T>(this)) action(item);
        }

        public void RaisePropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }
    }
}
