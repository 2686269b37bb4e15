namespace DuplicateFileDeleter.Enums.Base
{
    /// <summary>
    /// 授权Google云盘结果
    /// </summary>
    public enum GoogleAuthResult
    {
        /// <summary>
        /// NoAuth is 0, so an unset result counts as not authorized.
        /// </summary>
        NoAuth,
        AuthSuccess,
        UserChange,
        NoNet,
        /// <summary>
        /// The user closed the authorisation dialog without authorising.
        /// </summary>
        Cancel,
    }
}
