/*
 * Kinds of delayed work: window sizing, DPI changes, or other.
 */
namespace DuplicateFileDeleter.Helper
{
    public enum DelayType
    {
        ArrangeWinSize,
        Other,
        DpiChange,
    }
}
