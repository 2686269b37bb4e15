using System.Collections.Generic;
using DuplicateFileDeleter.BLL.Filter;
using DuplicateFileDeleter.Models.Scan;
using FileCategory = DuplicateFileDeleter.Enums.DuplicateFile.FileCategory;

namespace DuplicateFileDeleter.ViewModels
{
    /// <summary>
    /// The start page's search settings the file-type dialog edits: one search target per file
    /// category, each with its extension filter.
    /// </summary>
    public partial class HomePageVM
    {
        /// <summary>
        /// What a search keeps of a group of duplicates.
        /// </summary>
        public enum FinalDuplicateFileRule
        {
            AdoptLatestAndAllDelOthers,
            AdoptOldestAndAllDelOthers,
        }

        /// <summary>
        /// The search targets: the file categories that have an extension list.
        /// </summary>
        public enum SearchTarget
        {
            NONE,
            IMAGE,
            VIDEO,
            AUDIO,
            DOCUMENT,
            OTHER,
        }

        private static readonly Dictionary<SearchTarget, DuplicateFileMgr> Managers = new Dictionary<SearchTarget, DuplicateFileMgr>
        {
            { SearchTarget.IMAGE, new DuplicateFileMgr(FileCategory.Photo) },
            { SearchTarget.VIDEO, new DuplicateFileMgr(FileCategory.Video) },
            { SearchTarget.AUDIO, new DuplicateFileMgr(FileCategory.Audio) },
            { SearchTarget.DOCUMENT, new DuplicateFileMgr(FileCategory.Document) },
            { SearchTarget.OTHER, new DuplicateFileMgr(FileCategory.Other) },
        };

        private static HomePageVM _instance;

        public static HomePageVM Instance => _instance ?? (_instance = new HomePageVM());

        /// <summary>
        /// The extension filter set for the whole search.
        /// </summary>
        public DuplicateCondition DUCondition { get; } = new DuplicateCondition(new FilterSuffix());

        public DuplicateFileMgr VideoMgr => Managers[SearchTarget.VIDEO];

        public DuplicateFileMgr ImageMgr => Managers[SearchTarget.IMAGE];

        public DuplicateFileMgr OtherMgr => Managers[SearchTarget.OTHER];

        public FinalDuplicateFileRule SelectedFinalDuRule { get; set; }

        /// <summary>
        /// The duplicates found under the current filter.
        /// </summary>
        public List<IScanFileInfo> DuplicateFileHitInfoList { get; } = new List<IScanFileInfo>();

        /// <summary>
        /// The target's search; NONE gets a new one with an empty filter each time.
        /// </summary>
        public DuplicateFileMgr GetDuplicateFileMgr(SearchTarget target)
        {
            return Managers.TryGetValue(target, out var manager) ? manager : new DuplicateFileMgr(FileCategory.None);
        }

        public DuplicateCondition GetFilterCondition_ByCategory(SearchTarget target)
        {
            return GetDuplicateFileMgr(target).Condition;
        }

        public void ResetFilterCondition()
        {
            DUCondition.ResetFilterSetting(new FilterSuffix().Category);
        }
    }
}
