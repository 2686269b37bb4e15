/*
 * Settings categories: file select, similar-image select and web type.
 */
namespace DuplicateFileDeleter.Enums.PageToken
{
    public enum SettingTypeToken
    {
        FileSelectPage,
        SimilarSelectPage,
        WebType,
    }
}
