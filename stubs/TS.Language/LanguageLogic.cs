// Stand-in for the outside TS.Language.LanguageLogic enum texts: the value's name as words ("CreationTime" ->
// "Creation time").
using System;
using System.Text.RegularExpressions;

namespace TS.Language.LanguageLogic
{
    public static class LanguageLogicEx
    {
        public static string GetCultureString(this Enum value)
        {
            string words = Regex.Replace(value.ToString(), "(?<=[a-z])(?=[A-Z])", " ");
            return words.Substring(0, 1) + words.Substring(1).ToLowerInvariant();
        }
    }
}
