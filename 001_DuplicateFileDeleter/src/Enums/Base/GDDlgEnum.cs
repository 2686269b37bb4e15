namespace DuplicateFileDeleter.Enums.Base
{
    /// <summary>
    /// Normal is 0, the default state of the cloud drive dialog.
    /// </summary>
    public enum GDDlgEnum
    {
        Normal,//正常
        NoNet,//无网络
        NoAuth,//未授权
        Loading,//云盘文件加载中
        Authing//授权中
    }
}
