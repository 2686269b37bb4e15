/*
 * Each category owns one bit from 1 to 32, so Photo|Video is 3. All (0xFFFF) contains every
 * category bit.
 */
namespace DuplicateFileDeleter.Enums.DuplicateFile
{
    [System.Flags]
    public enum FileCategory
    {
        None            = 0,

        All             = 0xFFFF,

        Photo           = 1 << 0,
        Video           = 1 << 1,
        Document        = 1 << 2,
        Audio           = 1 << 3,
        Other           = 1 << 4,
        Zip             = 1 << 5,
    }
}
