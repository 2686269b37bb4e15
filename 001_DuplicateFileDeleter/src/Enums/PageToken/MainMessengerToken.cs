/*
 * Message keys for the main window, for navigation or occlusion.
 */
namespace DuplicateFileDeleter.Enums.PageToken
{
    public enum MainMessengerToken
    {
        NavigateTo,
        Occlusion,
    }
}
