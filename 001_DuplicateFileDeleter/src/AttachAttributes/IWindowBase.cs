namespace DuplicateFileDeleter.AttachAttributes
{
    /// <summary>
    /// A window's view model that wants to hear when its window is closing.
    /// </summary>
    public interface IWindowBase
    {
        void Closing();
    }
}
