/*
 * Lists what an aggregate totals: the file count or the file size.
 */
namespace DuplicateFileDeleter.Models.Aggregate
{
    public enum AggregateType
    {
        Count,
        Size
    }
}
