/*
 * Derives one of three kinds of output from a single bool, chosen by a numeric converter
 * parameter: a visibility, a HiddenState, or a description text from application resources.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Svg;
using ModernUI.Controls;
using DuplicateFileApi.Models;
using DuplicateFileDeleter.Enums.Base;

namespace DuplicateFileDeleter.Converters {
  public class MoreHiddenConverter : IValueConverter {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Without a parameter the value passes through unchanged. A null value gives false
        // whatever the mode.
        if (parameter == null)
            return value;
        if (value == null)
            return false;
        int type = int.Parse(parameter.ToString());
        // The parameter must be integer text or int.Parse throws; numbers other than 0, 1 and 2
        // fall back to Visible.
        switch(type)
        {
            case 0:
                return (!(bool)value) ? Visibility.Visible : Visibility.Collapsed;
            case 1:
                return (bool)value == true ? HiddenState.Hidden : HiddenState.NotHidden;
            case 2:
                return (bool)value ? "" : (string)Application.Current.FindResource("HideFunctionDescription");
        }
        return Visibility.Visible;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new InvalidOperationException();
    }

    
  }
}
