using DuplicateFileDeleter.Common.Bases;
using DuplicateFileDeleter.Enums.DuplicateFile;

namespace DuplicateFileDeleter.Models.Scan
{
    /// <summary>
    /// One row of the per-category summary of the duplicates found; the row of FileCategory.All holds
    /// the totals and passes its check to the others.
    /// </summary>
    public class CategoryInfo : NotifyPropertyChanged
    {
        private bool _isSelected = true;

        public DuplicateFileDeleter.Enums.DuplicateFile.FileCategory FileCategory { get; set; }

        public uint FileCount { get; set; }

        public ulong FileSize { get; set; }

        public CategorySortType CategorySortType { get; set; } = CategorySortType.Default;

        public bool IsCategoryAll
        {
            get { return FileCategory == DuplicateFileDeleter.Enums.DuplicateFile.FileCategory.All; }
        }

        /// <summary>
        /// Checked categories are the ones whose groups the results list shows.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnPropertyChanged(nameof(IsSelected));
                }
            }
        }

        public void ApplyAllCategorySelect(CategoryInfo all)
        {
            IsSelected = all.IsSelected;
        }
    }
}
