/*
 * Tip dialog kinds; SelectAllTip is 0 and so is the default.
 */
namespace DuplicateFileDeleter.Enums.Base
{
    public enum TipsDialogType
    {
        SelectAllTip,
        LockedTips
    }
}
