/*
 * Automatic pick rules for similar images, with None as zero, so an unset value means no pick.
 */
namespace DuplicateFileDeleter.Enums.SimlarImage
{
    public enum AutoSelectType
    {
        None,
        Biggest,
        Smallest,
        Newest,
        Oldest,
        HighestResolution,
        Reverse,
        NotAll,


    }
}
