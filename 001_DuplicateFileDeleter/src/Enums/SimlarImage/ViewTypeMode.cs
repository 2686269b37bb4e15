/*
 * Two layouts for results, stretched or list, with stretched as the default.
 */
namespace DuplicateFileDeleter.Enums.SimlarImage
{
    public enum ViewTypeMode
    {
        Strench,
        List,
    }
}
