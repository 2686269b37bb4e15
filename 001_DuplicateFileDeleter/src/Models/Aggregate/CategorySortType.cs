/*
 * Lists the keys for sorting categories: by count or by size.
 */
namespace DuplicateFileDeleter.Models.Aggregate
{
    public enum CategorySortType
    {
        Count,
        Size
    }
}
