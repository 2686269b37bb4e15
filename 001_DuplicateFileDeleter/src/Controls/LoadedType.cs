/*
 * Load states; NoUrl is 0, so an unset value reads as NoUrl.
 */
namespace DuplicateFileDeleter.Controls
{
    public enum LoadedType
    {
        NoUrl,
        Success,
        LoadedFail,
        NetError,
        Loading
    }
}
