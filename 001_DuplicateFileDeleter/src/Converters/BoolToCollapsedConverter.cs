/*
 * Turns a bool into a visibility the inverse way: true collapses the element and false shows it. A
 * null source gives null, and converting back throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

using Svg;
using ModernUI.Controls;

namespace DuplicateFileDeleter.Converters {
  public class BoolToCollapsedConverter : IValueConverter {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (value == null) 
        return null;
      return ((bool)value) == true ? Visibility.Collapsed : Visibility.Visible;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new InvalidOperationException();
    }
  }
}
