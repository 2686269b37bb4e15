/*
 * Binds a group of radio buttons to one property. Each button passes its own value as the
 * parameter, is checked when the bound value equals that parameter, and writes the parameter back
 * when it becomes checked.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

using Svg;
using ModernUI.Controls;

namespace DuplicateFileDeleter.Converters {
    //radio控件转换器，如果value和parameter相等，返回true，否则返回false
    public class EnumRadioBtnConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return false;
            return value.Equals(parameter);

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter == null)
                return DependencyProperty.UnsetValue;

            string valueString = value == null ? null : value.ToString();

            // Only a checked button, whose text is exactly "True", writes back. Unchecking returns
            // UnsetValue, so the bound property keeps the value another button set.
            if (valueString == null || !valueString.Equals("True"))
            {
                return DependencyProperty.UnsetValue;
            }
            else
            {
                return parameter;
            }

        }
    }
}
