/*
 * Values start at 1, so default(GuidePage) is 0 and names no page.
 */
namespace DuplicateFileDeleter.Enums.Base
{
    /// <summary>
    /// 欢迎页page页码
    /// </summary>
    public enum GuidePage
    {
        PageOne  = 1,
        PageTwo  = 2,
        PageLast = 3
    }
}
