namespace DuplicateFileDeleter.Common.GA
{
    /// <summary>
    /// Byte based, so at most 256 members fit. Values are positional: inserting a member renumbers
    /// every later one.
    /// </summary>
    public enum GACategory : byte
    {
        CrashRate,
        PCInfo,
        Register,
        /// <summary>
        /// 扫描文件夹
        /// </summary>
        ScanFolder,
        De_duplication,
        Preferences,
        ScanResult,
        BeforeDelete,
        DeleteResult,
        Other,
        S_Scanfolder,
        S_Process,
        S_ScanResult,
        S_BeforeDelete,
        S_DeleteResult,
        S_Other,
        /// <summary>
        /// 主界面
        /// </summary>
        Main,
        /// <summary>
        /// GoogleDrive扫描过程
        /// </summary>
        ProcessGoogle,
        /// <summary>
        /// GoogleDrive扫描结果
        /// </summary>
        BeforeDeleterGoogle,
        /// <summary>
        /// 视图锁定
        /// </summary>
        Viewlocking,
        /// <summary>
        /// 实时监控
        /// </summary>
        Monitor,
        /// <summary>
        /// 开始引导页
        /// </summary>
        StartGuide,
        /// <summary>
        /// 顶部标题栏
        /// </summary>
        Titlebar,
        /// <summary>
        /// 退出使用弹窗
        /// </summary>
        Popup_Exit,
        /// <summary>
        /// 左侧工具栏
        /// </summary>
        Left,
        /// <summary>
        /// 扫描页-扫描前
        /// </summary>
        BeforeSearch,
        /// <summary>
        /// 扫描页-扫描中
        /// </summary>
        Searching,
        /// <summary>
        /// GoogleDrive授权弹窗
        /// </summary>
        Popup_Authorize,
        /// <summary>
        /// 偏好设置弹窗
        /// </summary>
        Setting,
        /// <summary>
        /// 停止扫描弹窗
        /// </summary>
        Popup_StopSecrch,
        /// <summary>
        /// 扫描页-扫描后
        /// </summary>
        AfterSearch,
        /// <summary>
        /// 开始搜索
        /// </summary>
        Search,
        /// <summary>
        /// 预览展示区
        /// </summary>
        View,
        /// <summary>
        /// 删除弹窗
        /// </summary>
        Popup_Remove,
        /// <summary>
        /// 开始删除
        /// </summary>
        Remove,
        /// <summary>
        /// 停止删除弹窗
        /// </summary>
        Popup_StopRemove,
        /// <summary>
        /// buy引导跳转
        /// </summary>
        Buy,
        /// <summary>
        /// 限时优惠弹框
        /// </summary>
        Upgrade,
        /// <summary>
        /// 文件引导通用弹窗——预览
        /// </summary>
        Popup_DoubleClick,
        /// <summary>
        /// 文件引导通用弹窗——右键
        /// </summary>
        Popup_Right,
        /// <summary>
        /// 有更新弹窗
        /// </summary>
        Renewal_Update_Popup,
        /// <summary>
        /// 工具栏更多的功能
        /// </summary>
        Tools,
        /// <summary>
        /// 复选按钮
        /// </summary>
        Check_Button,
        /// <summary>
        /// 删除按钮
        /// </summary>
        Remove_Button,
        /// <summary>
        /// 下拉菜单
        /// </summary>
        DropMenu,
        /// <summary>
        /// 快捷键操作
        /// </summary>
        ShortcutKey,
        /// <summary>
        /// 文件预览
        /// </summary>
        Preview,
    }
}
