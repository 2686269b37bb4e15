using DuplicateFileDeleter.Enums.DuplicateFile;
using SearchTarget = DuplicateFileDeleter.ViewModels.HomePageVM.SearchTarget;

namespace DuplicateFileDeleter.BLL.Filter
{
    public static class FileType
    {
        /// <summary>
        /// The search target of a file category; NONE for those without an extension list.
        /// </summary>
        public static SearchTarget GetSearchTarget(FileCategory fileCategory)
        {
            switch (fileCategory)
            {
                case FileCategory.Photo: return SearchTarget.IMAGE;
                case FileCategory.Video: return SearchTarget.VIDEO;
                case FileCategory.Audio: return SearchTarget.AUDIO;
                case FileCategory.Document: return SearchTarget.DOCUMENT;
                case FileCategory.Other: return SearchTarget.OTHER;
                // Any other value, including a bitwise combination of categories, matches no case
                // and gives NONE, since the switch compares whole values.
                default: return SearchTarget.NONE;
            }
        }
    }
}
