/*
 * Turns a numeric naming-type value into a display name from application resources, using a
 * NamingMethodAttribute chosen by the converter parameter.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

using Svg;
using ModernUI.Controls;
using DuplicateFileDeleter.Enums;

namespace DuplicateFileDeleter.Converters {
  public class NameTypeToStringConverter : IValueConverter {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        int type = int.Parse(value.ToString());
        string attr = (string)parameter;
        NamingMethodAttribute namingMethod;

        // A missing parameter, or one equal to ATTR_COMBINEPATH ignoring case, uses the
        // OrigionPath attribute. Any other text goes to the attribute constructor as it stands.
        if(attr == null || attr.ToLower().Equals(NamingMethodAttribute.ATTR_COMBINEPATH.ToLower()))
        {
            namingMethod = new NamingMethodAttribute(NamingMethodPathAttribute.OrigionPath);
        }
        else
        {
            namingMethod = new NamingMethodAttribute(attr);
        }

        return namingMethod.GetDisplayName(Application.Current.Resources, type); ;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new InvalidOperationException();
    }

    
  }
}
