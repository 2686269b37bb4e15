using System.Globalization;

namespace DuplicateFileDeleter.Helper
{
    /// <summary>
    /// The program's language handler, one instance shared by every view model.
    /// </summary>
    public class LanguageHelper
    {
        private static readonly LanguageHelper _instance = new LanguageHelper();

        public static LanguageHelper GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// The language the user interface runs in, taken from the current UI culture.
        /// </summary>
        public static LanguageType Language => GetLanguage(CultureInfo.CurrentUICulture);

        /// <summary>
        /// The language of a culture; Unknow for a language the program has no entry for.
        /// </summary>
        public static LanguageType GetLanguage(CultureInfo culture)
        {
            switch (culture.TwoLetterISOLanguageName)
            {
                case "ar": return LanguageType.Arab;
                case "de": return LanguageType.German;
                case "en": return LanguageType.English;
                case "es": return LanguageType.Spanish;
                case "fr": return LanguageType.French;
                case "ja": return LanguageType.Japanese;
                case "ko": return LanguageType.Korean;
                case "pt": return LanguageType.Portuguese;
                case "ru": return LanguageType.Russian;
                case "it": return LanguageType.Italiano;
                case "nl": return LanguageType.Dutch;
                case "sv": return LanguageType.Swedish;
                case "tr": return LanguageType.Turkish;
                case "cs": return LanguageType.Czech;
                case "zh":
                    // zh-TW, zh-HK, zh-MO and zh-Hant are written in traditional characters.
                    string name = culture.Name;
                    return name.EndsWith("TW") || name.EndsWith("HK") || name.EndsWith("MO") || name.Contains("Hant")
                        ? LanguageType.Chinese_Traditional
                        : LanguageType.Chinese_Implified;
                default: return LanguageType.Unknow;
            }
        }
    }
}
