/*
 * Lets any implementing model carry a settable integer Id.
 */
namespace DuplicateFileDeleter.Models.Base
{
    public interface IIndex
    {
        int Id { get; set; }
    }
}
