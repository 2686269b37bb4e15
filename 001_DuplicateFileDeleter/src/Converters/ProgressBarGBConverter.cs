/*
 * Formats a bound value as text through FileUtil.FormatGB. The value must be boxed as Int64
 * exactly or the unboxing cast throws, and converting back gives null.
 */
using DuplicateFileApi.Utils;
using System;
using System.Globalization;
using System.Windows.Data;

namespace DuplicateFileDeleter.Converters
{
    public class ProgressBarGBConverter:IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return FileUtil.FormatGB((Int64)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
