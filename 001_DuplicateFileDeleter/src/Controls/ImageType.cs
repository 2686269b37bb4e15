/*
 * Image kinds; CantSupport is 0 and so is the default value.
 */
namespace DuplicateFileDeleter.Controls
{
    public enum ImageType
    {
        CantSupport,
        BitMap,
        FreeImage,
        Png
    }
}
