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
    }
}
