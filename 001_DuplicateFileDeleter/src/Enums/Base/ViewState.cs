/*
 * Active is 0, so an unset ViewState reads as Active.
 */
namespace DuplicateFileDeleter.Enums.Base
{
    public enum ViewState
    {
        Active,
        Deactivated,
        Closed,
        Unknown,
        Shown
    }
}
