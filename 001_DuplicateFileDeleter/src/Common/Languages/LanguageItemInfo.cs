/*
 * Holds one language choice as three settable values, a Name, a DisplayName and a CultureInfo.
 * There is no validation, so any of them may be null. LanguageChangedEventArgs passes it as
 * NewValue and OldValue.
 */
using System.Globalization;
using DuplicateFileDeleter.Common.Languages;

namespace DuplicateFileDeleter.Common.Languages
{
    public class LanguageItemInfo
    {
        private string _name;
        private string _displayName;
        private CultureInfo _culture;

        public string Name
        {
            get
            {
                return _name;
            }
            set { this._name = value; }
        }
        public string DisplayName
        {
            get
            {
                return _displayName;
            }
            set { this._displayName = value; }
        }

        /// <summary>
        /// 语言类型
        /// </summary>
        public CultureInfo Culture
        {
            get
            {
                return _culture;
            }
            set { this._culture = value; }
        }

    }
}
