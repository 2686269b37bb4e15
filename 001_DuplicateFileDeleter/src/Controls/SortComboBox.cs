/*
 * Adds one bool dependency property, IsAsc, to ComboBox; it defaults to false, and styles or
 * bindings can set and read it.
 */
using System.Windows;
using System.Windows.Controls;

namespace DuplicateFileDeleter.Controls {
    public class SortComboBox : ComboBox {
        public static readonly DependencyProperty IsAscProperty = DependencyProperty.Register("IsAsc", typeof(bool), typeof(SortComboBox), new PropertyMetadata(false));
        public bool IsAsc
        {
            get { return (bool)GetValue(IsAscProperty); }
            set { SetValue(IsAscProperty, value); }
        }
    }
}
