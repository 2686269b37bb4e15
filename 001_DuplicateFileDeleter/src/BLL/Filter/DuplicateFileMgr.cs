using System.Collections.Generic;
using System.Linq;
using DuplicateFileDeleter.Enums.DuplicateFile;

namespace DuplicateFileDeleter.BLL.Filter
{
    /// <summary>
    /// The search of one target (a file category): its condition and the categories related to it.
    /// </summary>
    public class DuplicateFileMgr
    {
        public DuplicateFileMgr(FileCategory fileCategory)
        {
            Condition = new DuplicateCondition(new FilterSuffix(fileCategory));
            RelationshipAPI = new CategoryRelationship(fileCategory);
        }

        /// <summary>
        /// The category's extension list (what GetFilterCondition_ByCategory gives).
        /// </summary>
        public DuplicateCondition Condition { get; }

        public CategoryRelationship RelationshipAPI { get; }

        /// <summary>
        /// The duplicate-check setting: a filter of its own, apart from the category's list.
        /// </summary>
        private readonly DuplicateCondition _duCondition = new DuplicateCondition(new FilterSuffix());

        public T GetDUCondition<T>() where T : FilterSuffix
        {
            return _duCondition.GetFilterData<T>();
        }

        /// <summary>
        /// Whether the target is searched only in the delete-target folder; this program's scan
        /// searches every folder it is given.
        /// </summary>
        public bool IsSearchOnlyInDelTargetDir()
        {
            return false;
        }
    }

    /// <summary>
    /// The categories related to one: every other category with an extension list.
    /// </summary>
    public class CategoryRelationship
    {
        private readonly FileCategory _fileCategory;

        public CategoryRelationship(FileCategory fileCategory)
        {
            _fileCategory = fileCategory;
        }

        /// <summary>
        /// The extensions of the list that no related category holds.
        /// </summary>
        public List<string> getExcludeChildCategoryList(List<string> suffixList)
        {
            return suffixList.Where(suffix => !IsInChildCategory(suffix)).ToList();
        }

        /// <summary>
        /// The extensions of the list that a related category holds too.
        /// </summary>
        public List<string> getIncludeExcludeChildCategoryList(List<string> suffixList)
        {
            return suffixList.Where(IsInChildCategory).ToList();
        }

        private bool IsInChildCategory(string suffix)
        {
            return FileCategoryEx.DictExts.Any(pair => pair.Key != _fileCategory && pair.Value.Contains(FilterSuffix.Normalize(suffix)));
        }
    }
}
