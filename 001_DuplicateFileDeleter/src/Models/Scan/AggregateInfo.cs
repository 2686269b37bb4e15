/*
 * Holds one aggregate type's bindable list of duplicate-file category entries and can reorder it.
 * Sorting reads the sort mode from the list's first entry and ranks entries by a fixed category
 * priority, by file size, or by size with priority as the tie-break. Whenever an entry is added,
 * the constructor's handler pushes the all-category entry's selection to every other entry.
 */
using System.Collections.Generic;
using DuplicateFileDeleter.Enums.DuplicateFile;
using System.Collections.ObjectModel;
using System.Linq;
using TS.MvvmLight;
using BindBase = DuplicateFileDeleter.Common.Bases.NotifyPropertyChanged;
using System;

namespace DuplicateFileDeleter.Models.Scan
{
    public class AggregateInfo : BindBase
    {
        protected AggregateType _aggregateType = AggregateType.Category;
        private ObservableCollection<CategoryInfo> _categoryInfos = new ObservableCollection<CategoryInfo>();
        
        /// <summary>
        /// 分类的重复文件子类别
        /// </summary>
        public AggregateType AggregateType
        {
            get { return _aggregateType; }
            // The setter raises PropertyChanged even when the new value equals the old one.
            set { _aggregateType = value; OnPropertyChanged(nameof(AggregateType)); }
        }

        /// <summary>
        /// 这个分类对应的所有重复文件子类别
        /// </summary>
        public ObservableCollection<CategoryInfo> CategoryInfos
        {
            get { return _categoryInfos; }
            set { _categoryInfos = value; OnPropertyChanged(nameof(CategoryInfos)); }
        }

        /// <summary>
        /// Default-order rank of each category. Zip and Other share 6, so they tie and keep their
        /// input order. A category missing from this table makes the indexer throw
        /// KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<DuplicateFileDeleter.Enums.DuplicateFile.FileCategory, int> priorityDict = new Dictionary<DuplicateFileDeleter.Enums.DuplicateFile.FileCategory, int>()
        {
            {DuplicateFileDeleter.Enums.DuplicateFile.FileCategory.None,0},
            {DuplicateFileDeleter.Enums.DuplicateFile.FileCategory.All,1 },
            {DuplicateFileDeleter.Enums.DuplicateFile.FileCategory.Document,2 },
            {DuplicateFileDeleter.Enums.DuplicateFile.FileCategory.Photo,3 },
            {DuplicateFileDeleter.Enums.DuplicateFile.FileCategory.Video,4 },
            {DuplicateFileDeleter.Enums.DuplicateFile.FileCategory.Audio,5 },
            {DuplicateFileDeleter.Enums.DuplicateFile.FileCategory.Zip,6 },
            {DuplicateFileDeleter.Enums.DuplicateFile.FileCategory.Other,6 },
        };

        /// <summary>
        /// 重复文件子类别排序器
        /// </summary>
        public void Sort()
        {
            // This replaces the collection instance (the setter tells the bindings); the Add handler
            // of the constructor stays on the old one, so sort after the last category is added.
            CategoryInfos = Sort(CategoryInfos);
        }

        protected ObservableCollection<CategoryInfo> Sort(IEnumerable<CategoryInfo> categories)
        {
            // OrderBy is stable, so entries that compare equal keep their current relative order.
            // The result is a new collection, not the one passed in.
            return new ObservableCollection<CategoryInfo>(categories.OrderBy(x => x, Comparer<CategoryInfo>.Create(Compare)));
        }

        /// <summary>
        /// 重复文件子类别排序器
        /// </summary>
        protected int Compare(CategoryInfo x, CategoryInfo y)
        {
            var xPriority = priorityDict[x.FileCategory];
            var yPriority = priorityDict[y.FileCategory];

            int result = 0;
            // The mode comes from the current first entry, not from x or y, so that single entry
            // decides the order for the whole list.
            switch (CategoryInfos.First().CategorySortType)
            {
                case CategorySortType.Default:
                    result = xPriority.CompareTo(yPriority);
                    break;
                case CategorySortType.Size_Ascending:
                    result = x.FileSize.CompareTo(y.FileSize);
                    if (result == 0)
                    {
                        result = xPriority.CompareTo(yPriority);
                    }
                    break;
                case CategorySortType.Size_Descending:
                    result = x.FileSize.CompareTo(y.FileSize);
                    if (result == 0)
                    {
                        result = xPriority.CompareTo(yPriority);
                    }
                    // Negating after the tie-break also flips it. Sizes 20 and 10 put 20 first,
                    // and with equal sizes Zip (6) comes before Photo (3).
                    result = -result;
                    break;
                // An unrecognized mode makes every pair compare equal, so the stable sort leaves
                // the order unchanged.
                default:
                    break;
            }

            return result;
        }

        private void ChangeOtherCategoryCheckedBy(CategoryInfo categoryInfo)
        {
            // Only an all-category entry propagates its selection; any other argument leaves the
            // list untouched.
            if (categoryInfo.IsCategoryAll)
            {
                foreach (var category in CategoryInfos)
                {
                    if (categoryInfo != category)
                        category.ApplyAllCategorySelect(categoryInfo);
                }
            }
        }

        public AggregateInfo()
        {
            CategoryInfos.CollectionChanged += (s, e) => {
                if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
                    ChangeOtherCategoryCheckedBy(CategoryInfos.First(x => x.IsCategoryAll));
            };
        }
    }
}
