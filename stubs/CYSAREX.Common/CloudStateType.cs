// Stand-in for the outside library CYSAREX.Common: the result of a cloud-drive sign-in or listing, as 002 uses it.
namespace CYSAREX.Common.Type
{
    /// <summary>
    /// Outcome of a cloud sign-in or a folder listing.
    /// </summary>
    public enum CloudStateType
    {
        CloudLoginSuccess,
        CloudLoginFail,
        CloudLoginTimeOut,
        CloudError
    }
}
