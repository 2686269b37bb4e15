/*
 * Lets an item report, read-only, whether it has been deleted.
 */
namespace DuplicateFileDeleter.Models.Scan
{
    public interface ICanDeletedItem
    {
        bool IsDeleted { get; }
    }
}
