/*
 * Image encodings to choose from, with PNG as zero and the default.
 */
namespace DuplicateFileDeleter.Helper
{
    public enum BitmapFormat
    {
        Png,
        Jpg,
        Bmp
    }
}
