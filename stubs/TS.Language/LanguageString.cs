// Stand-in for the outside TS.Language.LanguageLogic text lookup by key: the key's words ("AutionSuccessfully" -> "Aution successfully").
using System.Text.RegularExpressions;

namespace TS.Language.LanguageLogic
{
    public static class LanguageStringEx
    {
        public static string GetLanguageString(this string key)
        {
            string words = Regex.Replace(key ?? "", "(?<=[a-z])(?=[A-Z])", " ");
            return words.Length == 0 ? words : words.Substring(0, 1) + words.Substring(1).ToLowerInvariant();
        }
    }
}
