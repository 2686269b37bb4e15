/*
 * Records where a purchase click came from, numbered 0 to 5 explicitly, so reordering members
 * keeps each value.
 */
namespace DuplicateFileDeleter.Enums.GA
{
    /// <summary>
    /// 点击购买的界面：标题栏，菜单，专业版注册界面
    /// </summary>
    public enum ClickBuyFormType
    {
        ClickBuy_Titlebar = 0,
        ClickBuy_Menu = 1,
        ClickBuy_Register = 2,
        ClickBuy_Upgrade = 3,
        ClickBuy_Coupon = 4,
        ClickBuy_StartGuide = 5,
    }
}
