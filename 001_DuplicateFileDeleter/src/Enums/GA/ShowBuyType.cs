/*
 * Which purchase screen to show, with explicit values 0 to 3.
 */
namespace DuplicateFileDeleter.Enums.GA
{
    /// <summary>
    /// 购买界面类型
    /// </summary>
    public enum ShowBuyType
    {
        Register = 0,
        Upgrade = 1,
        Coupon = 2,
        StartGuide = 3,
    }
}
