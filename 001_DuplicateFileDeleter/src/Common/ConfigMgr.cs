using DuplicateFileDeleter.Enums.Base;

namespace DuplicateFileDeleter.Common
{
    /// <summary>
    /// The choices the pages keep for the rest of the session.
    /// </summary>
    public class ConfigMgr
    {
        public static ConfigMgr Instance { get; } = new ConfigMgr();

        /// <summary>
        /// The scan kind last started on the path-type page.
        /// </summary>
        public LocalPathSelectType LocalPathSelectType { get; set; }
    }
}
