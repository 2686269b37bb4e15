/*
 * Carries a language switch as event data: the constructor stores the new and old LanguageItemInfo
 * once, and the read-only properties return them unchanged to event handlers.
 */
using System;

namespace DuplicateFileDeleter.Common.Languages
{
    public class LanguageChangedEventArgs: EventArgs
    {
        private readonly LanguageItemInfo _newValue;
        private readonly LanguageItemInfo _oldValue;

        /// <summary>
        /// Both values are stored as given, with no null checks, so either may be null.
        /// </summary>
        public LanguageChangedEventArgs(LanguageItemInfo newValue, LanguageItemInfo oldValue)
        {
            _newValue = newValue;
            _oldValue = oldValue;
        }
        #region[属性]
        public LanguageItemInfo NewValue
        {
            get 
            {
                return _newValue;
            }
        }
        public LanguageItemInfo OldValue
        {
            get
            {
                return _oldValue;
            }
        }
        #endregion
    }
}
