using DuplicateFileDeleter.Dialogs;

namespace DuplicateFileDeleter.BLL.Filter
{
    /// <summary>
    /// Settings kept for the session.
    /// </summary>
    public class SettingCacheMgr
    {
        private static readonly SettingCacheMgr _instance = new SettingCacheMgr();

        public static SettingCacheMgr GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// The mode the file-type dialog was last left in.
        /// </summary>
        public FileTypeDialog.FormMode FileType_FormMode { get; set; }
    }
}
