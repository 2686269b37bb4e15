/*
 * Lists the two layouts for displaying results: stretched or list.
 */
namespace DuplicateFileDeleter.ViewModels
{
    public enum ViewTypeMode
    {
        Strench,
        List
    }
}
