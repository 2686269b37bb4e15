using System.Collections.Generic;
using System.Linq;
using DuplicateFileDeleter.Enums.DuplicateFile;

namespace DuplicateFileDeleter.BLL.Filter
{
    /// <summary>
    /// The separators of an extension list as the file-type dialog writes it: "mp4|avi".
    /// </summary>
    public static class Const
    {
        public const char FILE_SUFFIX_DELIMITER = '|';

        public const char FILE_SUFFIX_IFNOT_DELIMITER = '!';
    }

    /// <summary>
    /// An extension filter. One bound to a file category reads and writes that category's extension
    /// list (FileCategoryEx.DictExts), which the scan's category filter uses; a free one keeps its own.
    /// </summary>
    public class FilterSuffix
    {
        public FilterSuffix() : this(FileCategory.None)
        {
        }

        public FilterSuffix(FileCategory fileCategory)
        {
            Suffix = new SuffixList(fileCategory);
        }

        /// <summary>
        /// The kind of filter, as DuplicateCondition names the filters it holds.
        /// </summary>
        public string Category => nameof(FilterSuffix);

        public SuffixList Suffix { get; }

        /// <summary>
        /// Whether this list and the other have an extension in common.
        /// </summary>
        public bool IsContainBothOfSuffixList(List<string> suffixList)
        {
            return Suffix.List.Intersect(suffixList.Select(Normalize)).Any();
        }

        /// <summary>
        /// A free filter holding this list less the other's extensions.
        /// </summary>
        public FilterSuffix SuffixExceptOverlap(List<string> suffixList)
        {
            var filter = new FilterSuffix();
            filter.Suffix.List = Suffix.List.Except(suffixList.Select(Normalize)).ToList();
            return filter;
        }

        /// <summary>
        /// The extensions of the list (the category's) that this one holds too, joined by ","; empty
        /// when none. Those the shipped lists of both categories hold (Pictures and Video: 3gp...) are
        /// no clash the user made.
        /// </summary>
        public string IsContaintAny(List<string> suffixList, FileCategory category)
        {
            var shipped = FileCategoryEx.DefDictExts.TryGetValue(Suffix.FileCategory, out var ours) && FileCategoryEx.DefDictExts.TryGetValue(category, out var theirs)
                ? ours.Intersect(theirs) : Enumerable.Empty<string>();
            return string.Join(",", Suffix.List.Intersect(suffixList.Select(Normalize)).Except(shipped));
        }

        /// <summary>
        /// Back to the category's default list (a free filter: empty).
        /// </summary>
        public void ResetSetting()
        {
            Suffix.Reset();
        }

        /// <summary>
        /// An extension as the lists keep it: lower case, no dot.
        /// </summary>
        public static string Normalize(string suffix)
        {
            return (suffix ?? string.Empty).Trim().TrimStart('.').ToLowerInvariant();
        }

        /// <summary>
        /// The extension list itself.
        /// </summary>
        public class SuffixList
        {
            private List<string> _list = new List<string>();

            public SuffixList(FileCategory fileCategory)
            {
                FileCategory = fileCategory;
            }

            internal FileCategory FileCategory { get; }

            public List<string> List
            {
                get
                {
                    if (FileCategory == FileCategory.None)
                        return _list;
                    return FileCategoryEx.DictExts.TryGetValue(FileCategory, out var list) ? list : new List<string>();
                }
                set
                {
                    var list = value.Select(Normalize).Where(suffix => suffix.Length > 0).Distinct().ToList();
                    if (FileCategory == FileCategory.None)
                        _list = list;
                    else
                        FileCategoryEx.DictExts[FileCategory] = list;
                }
            }

            internal void Reset()
            {
                if (FileCategory == FileCategory.None)
                    _list = new List<string>();
                else if (FileCategoryEx.DefDictExts.TryGetValue(FileCategory, out var defaults))
                    FileCategoryEx.DictExts[FileCategory] = new List<string>(defaults);
                else
                    FileCategoryEx.DictExts.Remove(FileCategory);
            }
        }
    }
}
