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
        /// Returns false and keeps the existing entry when any cleaner already reports this
        /// CleanType.
        /// </summary>
        public static bool Register<FC>(CleanType cleanType) where FC : FileCleaner<T>
        {
            if (cleaners.Where(d => d.Value.CleanType == cleanType).Count() > 0)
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
            // Throws unless exactly one registered cleaner reports the CleanType.
            return cleaners.Single(d => d.Value.CleanType == cleanType).Value;
        }
    }
}
