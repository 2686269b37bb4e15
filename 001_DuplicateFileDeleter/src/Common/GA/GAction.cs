/*
 * Action codes stored in a byte, where each member's value is its position, from StartCR = 0 up to
 * Click_Preview = 243. Because the values are implicit, inserting or removing a member shifts
 * every later value. The byte type allows at most 256 members, leaving room for 12 more at the
 * end.
 */
namespace DuplicateFileDeleter.Common.GA
{
    public enum GAction : byte
    {
        /// <summary>
        /// StartCR is 0, so default(GAction) reads as StartCR.
        /// </summary>
        StartCR,
        CloseCR,
        Syswin,
        Sysstructure,
        Sysmemory,
        PCHardDisk,
        SysLanguage,
        SysScreenResolution,
        Buy,
        TryFinish,
        BuyTry,
        BuySuccessful,
        SCPathN,
        SCPath,
        SCHardDisk,
        Filter,
        Remove,
        FileSize,
        IgnoreScan,
        ExcludedPath,
        FileType,
        EditClick,
        EditSuccess,
        EditFormat,
        EditTimes,
        RepeatTimes,
        RepeatFormat,
        Front,
        Main,
        Scan,
        CompleteScan,
        De_duplication,
        De_Complete,
        ScanTimes,
        ScanRepeat,
        ScanTime,
        ScanStop,
        VideoSN,
        AudioSN,
        ImageSN,
        DocumentSN,
        OtherSN,
        CompleteSN,
        VideoSS,
        AudioSS,
        ImageSS,
        DocumentSS,
        OtherSS,
        CompleteSS,
        FormatSN,
        Sort,
        ClikNumber,
        ViewS,
        ViewFormat,
        ViewMode,
        AutoSelect,
        FSelect,
        VideoDN,
        AudioDN,
        ImageDN,
        DocumentDN,
        OtherDN,
        CompleteDN,
        VideoDS,
        AudioDS,
        ImageDS,
        DocumentDS,
        OtherDS,
        CompleteDS,
        FormatDN ,
        SuccessRate,
        Intervals,
        Fail,
        Precision,
        OpenPreferences,
        Close_TryClose,
        Close_HaveDateCancel,
        Close_DiscountCancel,
        Close_Success,
        Close_BackStageScan,
        ClickScan,
        ClikDuplicate,
        Duplicate,
        Similar,
        BuyClicker,
        BuyBox,
        RegisterSuccessfully,
        BuyTry2,
        Remover,
        Complete,
        Scanresult,
        Groupresult,
        ImageFormat,
        ViewImage,
        AllSelect,
        Selectresult,
        GSelectresult,
        Removeresult,
        Unexist,
        GroupSelect,
        Back,
        Close,
        Scanresultdata,
        Trywindow,
        Selected,
        DisplayMode,
        /// <summary>
        /// Differs from AutoSelect (55) only in letter case and has the value 106. Code that
        /// lower-cases names or compares them ignoring case can't tell the two apart.
        /// </summary>
        Autoselect ,
        PreviewFormat,
        FullScreen,
        Allopen,
        Multipleselection,
        Restart,
        PathScan,
        ErrorPath,
        ErrorNetPath,
        Door,
        Tips,
        Pathing,
        Path,
        UnNetworkpath,
        UnPermissionpath,

        /// <summary>
        /// Main2 is 121. Members through De_Complete2 (130) reuse earlier names with a 2 suffix but
        /// have their own values; for example, Main is 28 and Main2 is 121.
        /// </summary>
        Main2,
        ClickScan2,
        Scan2,
        CompleteScan2,
        Scanresultdata2,
        Back2,
        ClikDuplicate2,
        Close2,
        De_duplication2,
        De_Complete2,

        /// <summary>
        /// UnNetwork (131) and UnPermission (132) are separate values from UnNetworkpath (119) and
        /// UnPermissionpath (120).
        /// </summary>
        UnNetwork,
        UnPermission,

        /// <summary>
        /// Frequencygoogle is 133. TryWindow2 below is 138, apart from Trywindow (103).
        /// </summary>
        Frequencygoogle,
        Frequencycomputer1,
        Frequencycomputer2,
        Fileremovegoogle,
        Fileremovecomputer,
        TryWindow2,

        /// <summary>
        /// Sortupgrade is 139; the blank line above does not affect numbering.
        /// </summary>
        Sortupgrade,
        Sortclick,
        Lockingupgrade,
        Otherlocking,
        Documentlocking,
        Audiolocking,
        Imagelocking,
        Videolocking,
        Alllocking,
        Threshold,
        Foldlocktips,
        Foldlock,
        Discountwindow,
        Discountbuy,
        Email,
        SimilarImage,
        OpenLink,
        /// <summary>
        /// Door1 is 156, a separate value from Door (115).
        /// </summary>
        Door1,//正文超链接
        On,
        Off,
        AutoPath,
        NewPath,
        PathNumber,
        BackScan1,
        BackScan2,
        RemindWindow1,
        RemindWindow2,
        SawWindow1,
        SawWindow2,
        SawWindow3,
        /// <summary>
        /// CompleteScan3 is 169. The 3-suffixed members through De_Complete3 (176) stay distinct
        /// from CompleteScan (30) and CompleteScan2 (124).
        /// </summary>
        CompleteScan3,
        ScanResultdata3,
        Back3,
        Close3,
        ClickDuplicate3,
        TryWindow3,
        De_duplication3,
        De_Complete3,
        Buytrygoogle,
        BuytryMonitor,
        ScanSpeed,
        

        /// <summary>
        /// Members from here on mostly carry prefixes such as Click_, Trigger_, Show_ and Info_.
        /// Trigger_StartGuide is 180 because ScanSpeed above is 179.
        /// </summary>
        Trigger_StartGuide,                     //开始引导页触发
        Click_Monitor,                          //实时监控开关
        Click_Buy,                              //顶栏Buy按钮
        Click_Register,                         //顶栏register按钮
        Click_Feedback,                         //顶栏feedback按钮
        Click_Menu,                             //顶栏menu按钮
        Click_Close,                            //顶栏关闭按钮
        Click_Exit,                             //退出弹窗exit按钮
        Click_Duplicate,                        //删除重复文件功能按钮
        Click_Similar,                          //删除相似文件功能按钮
        Click_Tools,                            //工具箱按钮
        Click_Start,                            //开始引导页开始按钮
        Click_GoogleDrive,                      //开始引导页云盘功能开关
        Click_Next,                             //开始引导页Next按钮
        Click_Continue,                         //GoogleDrive授权弹窗Continue按钮
        Show_Authorize,                         //GoogleDrive授权弹窗弹出
        Click_Reauthorize,                      //偏好设置Re - authorize按钮
        Click_Setting,                          //左侧Setting按钮
        Click_Reset,                            //偏好设置Reset按钮
        Click_Save,                             //偏好设置Save按钮
        Click_Search,                           //Search按钮
        Click_Stop,                             //停止扫描弹窗Stop按钮
        Click_Cancel,                           //停止扫描弹窗Cancel按钮
        Click_Auto,                             //智能选择按钮
        Click_View,                             //视图选择
        Click_Back,                             //返回按钮
        Trigger_SearchBegin,                    //开始扫描
        Trigger_SearchEnd,                      //完成扫描
        Info_SearchEnd_Type,                    //扫描统计-按文件类型分类
        Info_SearchEnd_Extension,               //扫描统计-按文件格式分类
        Info_SearchEnd_Group,                   //扫描统计-按文件组
        Click_Check,                            //复选框
        Click_Show,                             //显示全部
        Click_Sort,                             //排序
        Click_Form,                             //格式筛选
        Click_Remove,                           //delete按钮
        Trigger_RemoveBegin,                    //开始删除
        Trigger_RemoveEnd,                      //完成删除
        Click_Open,                             //文件引导通用所有文件引导页-Ok
        Click_Switch,                           //文件引导通用所有文件引导页-Do not show again
        Click_telriRel,                            //限时优惠弹窗4DDiG按钮
        Show_Buy,                               //购买引导弹窗出现
        GoTo_Buy,                               //购买引导弹窗跳转前往购买按钮
        Trigger_Upgrade,                        //限时优惠弹框出现
        Click_DoubleClick,                      //任务完成页面预览弹窗
        Click_Right,                            //任务完成页面右键菜单
        Click_OpenLocation,                     //右键菜单Open file location
        Click_OpenFile,                         //右键菜单Open file
        Click_Recycle,                          //右键菜单Recycle
        Click_Deleter,                          //右键菜单Deleter
        Click_Folder,                           //右键菜单Exclude the Folder
        Trigger_Renewal_Update_Popup,           //有更新弹窗触发
        Click_Claim_Now,                        //有更新弹窗Claim Now按钮
        Close_Renewal_Update_Popup,             //有更新弹窗关闭
        Show_TreeMap,                           //磁盘分析树状图展示
        Add_Waitlist,                           //预约GoogleDrive等dialog
        /// <summary>
        /// Carries the same check-box comment as Click_Check (211), but it is a separate value,
        /// 236.
        /// </summary>
        Click_CKbutton,                         //复选框
        Confirm_Remove,                         //扫描结果删除确认提示框
        Click_Reserve,                          //预约第三方云盘点击
        Click_DropMenu,                         //下拉菜单
        Result_ShortcutKey,                     //快捷键操作
        /// <summary>
        /// Click_Remove1 is 241 and Click_Remove2 is 242, both apart from Click_Remove (215).
        /// </summary>
        Click_Remove1,                          //删除按钮Remove 1
        Click_Remove2,                          //删除按钮Remove 2
        /// <summary>
        /// Click_Preview is 243, the highest value; a member added after it would get 244.
        /// </summary>
        Click_Preview,                          //文件预览
    }

}
