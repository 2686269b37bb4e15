using System;
using DuplicateFileDeleter.Enums.Common;

namespace DuplicateFileDeleter.Common.Models
{
    public static class TypeExtensions
    {
        /// <summary>
        /// The text starts with the jump type's name, case ignored ("http" also covers "https").
        /// </summary>
        public static bool StartsWithOfType(string value, JumpType type)
        {
            return value.StartsWith(type.ToString(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Replaces the last occurrence of oldValue only.
        /// </summary>
        public static string Replace(string value, string oldValue, string newValue)
        {
            int index = value.LastIndexOf(oldValue, StringComparison.Ordinal);
            return index < 0 ? value : value.Substring(0, index) + newValue + value.Substring(index + oldValue.Length);
        }

        /// <summary>
        /// The separator put on the left of the value.
        /// </summary>
        public static string JoinLeft(string value, string separator)
        {
            return separator + value;
        }
    }
}
