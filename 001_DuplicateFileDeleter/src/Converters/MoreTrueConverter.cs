/*
 * Reduces a CheckState or a bool, given as text, to a plain bool. The result is true only for
 * Checked or a true bool, and false for null, other states or unreadable text.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

using Svg;
using ModernUI.Controls;
using DuplicateFileApi.Utils;

namespace DuplicateFileDeleter.Converters {
  public class MoreTrueConverter : IValueConverter {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value == null) return false;
      string str = value.ToString();
      str = str.Trim();
      CheckState state;
      // The trimmed text is tried as a CheckState before a bool, so Indeterminate reads as false.
      if (Enum.TryParse(str, out state))
          return (state == CheckState.Checked);
      bool ret;
      if(bool.TryParse(str,out ret))
      {
          return ret;
      }
      return false;

      
    }
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new InvalidOperationException();
    }

    
  }
}
