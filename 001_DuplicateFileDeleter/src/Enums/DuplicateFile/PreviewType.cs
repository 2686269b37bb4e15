/*
 * Kinds of preview pane, with None as zero, the default.
 */
namespace DuplicateFileDeleter.Enums.DuplicateFile
{
    public enum PreviewType
    {
        None,
        Video,
        TextDocument,
        Image,
        PDF,
        GoogleDrive,
    }
}
