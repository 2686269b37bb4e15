/*
 * Maps a check state or a bool to a visibility. The element shows only for Checked or true and is
 * collapsed otherwise. A null value yields null, and converting back throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

using Svg;
using ModernUI.Controls;

namespace DuplicateFileDeleter.Converters {
  public class BoolToVisibConverter : IValueConverter {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (value == null) 
        return null;
      CheckState check;
      // The value's text is tried as a CheckState first; only when that parse fails is the value
      // cast to bool.
      if(Enum.TryParse(value.ToString(), out check))
      {
          return check == CheckState.Checked ? Visibility.Visible : Visibility.Collapsed;
      }
      return ((bool)value) == true ? Visibility.Visible:Visibility.Collapsed;
        
    }
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new InvalidOperationException();
    }
  }
}
