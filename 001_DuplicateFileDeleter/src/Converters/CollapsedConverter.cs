/*
 * Reads a bound value as a three-state CheckState. It accepts a CheckState or a bool in text form,
 * and converting back throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

using Svg;
using ModernUI.Controls;

namespace DuplicateFileDeleter.Converters {
  public class CollapsedConverter : IValueConverter {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Null counts as Unchecked, while text that parses as neither type falls through to
      // Indeterminate.
      if (value == null) return CheckState.Unchecked;
      string str = value.ToString();
      str = str.Trim();
      CheckState state;
      if (Enum.TryParse(str, out state))
          return state;
      bool ret;
      if(bool.TryParse(str,out ret))
      {
          return ret? CheckState.Checked: CheckState.Unchecked;
      }
      return CheckState.Indeterminate;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new InvalidOperationException();
    }

    
  }
}
