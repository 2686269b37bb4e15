using System;

namespace DuplicateFileDeleter.Common.ApplicationData.Store
{
    public static class StoreCore
    {
        /// <summary>
        /// Folder (ending in a separator) that holds the offline store: the program's own folder.
        /// </summary>
        public static string OfflineFilePath => AppDomain.CurrentDomain.BaseDirectory;
    }
}
