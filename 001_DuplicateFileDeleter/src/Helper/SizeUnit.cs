/*
 * Size units to display in, with Auto as zero, the default.
 */
namespace DuplicateFileDeleter.Helper
{
    public enum SizeUnit : byte
    {
        Auto,
        GB,
        MB,
        KB,
        Byte,
    }
}
