/*
 * Selection state; UnSelect is 0, so an unset value reads as UnSelect.
 */
namespace DuplicateFileDeleter.Controls
{
    public enum DataSelectedType
    {
        UnSelect,
        AllSelect,
        PartSelect
    }
}
