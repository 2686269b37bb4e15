using DuplicateFileDeleter.BLL.FileClean;
using DuplicateFileDeleter.Enums.Base;
using DuplicateFileDeleter.Models.Base;

using System;
using System.Collections.Generic;
using System.Linq;

namespace DuplicateFileDeleter.BLL.Factory
{
    /// <summary>
    /// Static fields are per closed T, so each file-info type gets its own set of cleaners.
    /// </summary>
    public class FileCleanerFactory<T> : ExcuterFactory<FileCleaner<T>> where T : class, IFileInfoBase
    {
        private static readonly Dictionary<CleanType, FileCleaner<T>> cleaners = new Dictionary<CleanType, FileCleaner<T>>();

        /// <summary>
        /// The local cleaners (delete, recycle bin, move to a folder) and each cloud drive's trash and remove.
        /// </summary>
        static FileCleanerFactory()
        {
            Register<FileDelete<T>>(CleanType.Delete);
            Register<FileMoveToRecycleBin<T>>(CleanType.MoveToRecycleBin);
            Register<FileMoveDire<T>>(CleanType.MoveToDirectory);
            Register<GoogleDriveFileToTrash<T>>(CleanType.GDMoveToTrash);
            Register<GoogleDriveFileRemove<T>>(CleanType.GDFileRemove);
            Register<OneDriveFileToTrash<T>>(CleanType.ODMoveToTrash);
            Register<OneDriveFileRemove<T>>(CleanType.ODFileRemove);
            Register<DropboxFileToTrash<T>>(CleanType.DbMoveToTrash);
            Register<DropboxFileRemove<T>>(CleanType.DbFileRemove);
        }

        /// <summary>
        /// Returns false and keeps the existing entry when a cleaner is registered under this
        /// CleanType already.
        /// </summary>
        public static bool Register<FC>(CleanType cleanType) where FC : FileCleaner<T>
        {
            if (cleaners.ContainsKey(cleanType))
                return false;

            cleaners.Add(cleanType, CreateObject(typeof(FC)) as FC);
            return true;
        }

        public static void Reset()
        {
            cleaners.Clear();
        }

        public static FileCleaner<T> Create(CleanType cleanType)
        {
            // Throws when no cleaner is registered under the CleanType.
            return cleaners[cleanType];
        }
    }
}
