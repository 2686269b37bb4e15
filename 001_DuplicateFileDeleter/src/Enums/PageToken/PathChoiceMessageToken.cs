/*
 * Holds the single message key, NavigateTo, for the path-choice area.
 */
namespace DuplicateFileDeleter.Enums.PageToken
{
    public enum PathChoiceMessageToken
    {
        NavigateTo,
    }
}
