/*
 * Holds two binding converters. FormatConverter fills a format string taken from a multi-binding.
 * CompareConverter turns a comparison between the bound value and the converter parameter into a
 * bool, with the kind of comparison set through CompareType.
 */
using ModernUI.Controls;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace DuplicateFileDeleter.Converters
{
    public class FormatConverter : IMultiValueConverter
    {
        //multiBinding时使用此转换器，将第二位格式化为第一位
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Both bindings must supply non-null values; for example "{0} files" and 12 give "12
            // files".
            return string.Format(values[0].ToString(), values[1].ToString());
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// 比较转换器，如果比较结果符合要求，返回true，否则返回false
    /// </summary>
    public class CompareConverter : IValueConverter
    {
        public enum ComparisonType
        {
            Equal, unEqual, unNull
        }

        /// <summary>
        /// Defaults to Equal, so a converter declared without setting CompareType compares for
        /// equality.
        /// </summary>
        private ComparisonType compareType = ComparisonType.Equal;

        //返回转换值，first be target,second be compare value
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            // A null value gives false for Equal and unNull but true for unEqual, so a null value
            // never counts as equal to the parameter.
            switch (compareType)
            {
                case ComparisonType.Equal:
                    if (value != null)
                        return value.Equals(parameter);
                    else
                        return false;
                case ComparisonType.unEqual:
                    if (value != null)
                        return !value.Equals(parameter);
                    else
                        return true;
                case ComparisonType.unNull:
                    return (value != null);
                default:
                    return false;
            }


        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        public ComparisonType CompareType { get { return compareType; } set { compareType = value; } }
    }
}
