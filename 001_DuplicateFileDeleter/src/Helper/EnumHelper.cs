using System;
using System.Collections.Generic;
using System.Linq;

namespace DuplicateFileDeleter.Helper
{
    public static class EnumHelper
    {
        /// <summary>
        /// Every value of the enum, in declaration order.
        /// </summary>
        public static IEnumerable<T> ToEnumList<T>() where T : struct, Enum
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }

        /// <summary>
        /// The names of the values.
        /// </summary>
        public static IEnumerable<string> ToLanguages<T>() where T : struct, Enum
        {
            return Enum.GetNames(typeof(T));
        }

        /// <summary>
        /// The labels the program shows for the values.
        /// </summary>
        public static IEnumerable<string> ToAliases<T>() where T : struct, Enum
        {
            return ToEnumList<T>().Select(value => value.ToLabel());
        }

        /// <summary>
        /// The label of a value: its name with the words apart ("ContainSubfolders" → "Contain Subfolders").
        /// </summary>
        public static string ToLabel(this Enum value)
        {
            return System.Text.RegularExpressions.Regex.Replace(value.ToString(), "(?<=[a-z])(?=[A-Z])", " ");
        }
    }
}
