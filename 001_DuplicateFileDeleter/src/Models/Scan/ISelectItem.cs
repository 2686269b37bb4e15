/*
 * Lets an item expose a settable selection flag.
 */
namespace DuplicateFileDeleter.Models.Scan
{
    public interface ISelectItem
    {
        bool IsSelected { get; set; }
    }
}
