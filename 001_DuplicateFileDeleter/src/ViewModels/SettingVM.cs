namespace DuplicateFileDeleter.ViewModels
{
    /// <summary>
    /// Program settings page state; Ins is the instance last created, null until one is.
    /// </summary>
    public class SettingVM : VMBase
    {
        private bool isEnableSearch = true;

        public static SettingVM Ins { get; private set; }

        public SettingVM()
        {
            Ins = this;
        }

        /// <summary>
        /// Whether searching is allowed; on by default.
        /// </summary>
        public bool IsEnableSearch
        {
            get => isEnableSearch;
            set => Set(ref isEnableSearch, value);
        }
    }
}
