using System;
using System.Globalization;

namespace DuplicateFileDeleter.BLL
{
    /// <summary>
    /// Helpers of the automatic (background) scan.
    /// </summary>
    public static class AutoScanUtil
    {
        /// <summary>
        /// The current time as the settings keep it.
        /// </summary>
        public static string GetCurrentTimeAndLetSettingIs()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }
}
