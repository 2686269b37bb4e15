/*
 * Lets an implementer take a new width and height in one call.
 */
namespace DuplicateFileDeleter.Models.Base
{
    public interface ISetControlSize
    {
        void SetControlSize(double width, double height);
    }
}
