namespace DuplicateFileDeleter.BLL.Filter
{
    /// <summary>
    /// The deletion rules of every category.
    /// </summary>
    public static class KindMonitorRegister
    {
        public static AllCategoriesSetting AllCategories { get; } = new AllCategoriesSetting();

        public class AllCategoriesSetting
        {
            public IdentificationSetting IdentificationCategoryCommon { get; } = new IdentificationSetting();
        }

        public class IdentificationSetting
        {
            /// <summary>
            /// Keep a file found only in the delete-target folder (off: such files may be removed).
            /// </summary>
            public bool FileNotDelIfOnlyFileInDelTarget { get; set; }
        }
    }
}
