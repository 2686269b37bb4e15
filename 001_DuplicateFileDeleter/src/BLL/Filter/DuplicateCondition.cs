namespace DuplicateFileDeleter.BLL.Filter
{
    /// <summary>
    /// The search condition of one target: its extension filter.
    /// </summary>
    public class DuplicateCondition
    {
        private readonly FilterSuffix _filterSuffix;

        public DuplicateCondition(FilterSuffix filterSuffix)
        {
            _filterSuffix = filterSuffix;
        }

        /// <summary>
        /// Whether the condition takes part: its extension list has entries.
        /// </summary>
        public bool IsUse => _filterSuffix.Suffix.List.Count > 0;

        public T GetFilterData<T>() where T : FilterSuffix
        {
            return _filterSuffix as T;
        }

        /// <summary>
        /// Whether a filter of the kind (FilterSuffix.Category) is set.
        /// </summary>
        public bool IsUseFilterCondition(string category)
        {
            return category == _filterSuffix.Category && IsUse;
        }

        public void ResetFilterSetting(string category)
        {
            if (category == _filterSuffix.Category)
                _filterSuffix.ResetSetting();
        }
    }
}
