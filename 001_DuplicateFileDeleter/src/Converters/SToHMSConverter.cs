/*
 * Formats a whole number of seconds as hours, minutes and seconds, each padded to at least two
 * digits.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace DuplicateFileDeleter.Converters
{
    public class SToHMSConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int seconds = (int)value;
            int hour = seconds / 3600;
            int minute = (seconds - hour * 3600) / 60;
            // For 3725 seconds: hour is 1, minute is 125/60 = 2 and second is 5, giving
            // "01:02:05". Hours above 99 print more than two digits.
            int second = (seconds - hour * 3600 - minute * 60) % 60;
            return string.Format("{0}:{1}:{2}", hour.ToString("D2"), minute.ToString("D2"), second.ToString("D2"));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return false;
        }
    }
}
