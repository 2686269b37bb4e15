/*
 * Lists the group sort keys, each followed by its reversed order, so Size is 0 and ReverseSize is
 * 1.
 */
namespace DuplicateFileDeleter.Enums.DuplicateFile
{
    public enum GroupSortTypeModel
    {
        Size,
        ReverseSize,
        Path,
        ReversePath,
        Name,
        ReverseName,
        Time,
        ReverseTime,
        SelectCount,
        ReverseSelectCount,
        SelectSize,
        ReverseSelectSize,
    }
}
