/*
 * Keeps usage counters, yes/no flags, timestamps and a version string together as one stored
 * object that the whole program shares through Instance. The static constructor asks ConfigManager
 * for a saved GAConfig and falls back to a new one with default values. Every property follows one
 * pattern: the setter stores the private field and then calls Save, which passes the whole object
 * back to ConfigManager. Callers therefore never save by hand, and each assignment produces
 * exactly one save call. Save stays silent until the shared instance has been published, so
 * loading does not trigger writes.
 */
using System;
using System.Xml.Serialization;

namespace DuplicateFileDeleter.BLL.Config
{
    /// <summary>
    /// GA配置（USA）
    /// </summary>
    [Serializable]
    public class GAConfig : IConfig
    {
        /// <summary>
        /// 配置实例
        /// </summary>
        [XmlIgnore]
        private static readonly GAConfig _instance;

        /// <summary>
        /// 配置实例
        /// </summary>
        [XmlIgnore]
        public static GAConfig Instance
        {
            // The first read of Instance triggers the static constructor. The runtime runs that
            // constructor once, so every caller gets the same object. If Load throws, the type
            // fails to initialize, and later reads of Instance throw as well instead of returning
            // null.
            get { return _instance; }
        }

        /// <summary>
        /// Load is called first, and its result is kept whenever it is not null. A null result
        /// produces a new GAConfig: ints and longs start at 0, bools at false and ComputerVersion
        /// at null. The ?? handles only a null result; an exception thrown by Load is not caught
        /// here.
        /// </summary>
        static GAConfig()
        {
            //从缓存中获取
            _instance = ConfigManager.Instance.Load<GAConfig>() 
                ?? new GAConfig();
        }

        /// <summary>
        /// 是否完成设置GA初始数据
        /// </summary>
        private bool _isSettingGA;

        /// <summary>
        /// 是否完成设置GA初始数据
        /// </summary>
        public bool IsSettingGA
        {
            // Getters just return the in-memory field. Nothing is reloaded, so the value is
            // whatever was loaded at startup plus any assignments made since then in this process.
            get { return _isSettingGA; }
            // The setter never compares the new value with the old one. Assigning the value the
            // field already holds still goes on to call Save.
            set 
            { 
                // The field is written before Save runs, so the object handed over already carries
                // the new value. Swapping these two steps would pass the old value and leave the
                // new one unsaved until the next assignment.
                _isSettingGA = value;
                // Save is called on this object, not on the static instance. A separately created
                // GAConfig therefore also hands itself to ConfigManager once the shared instance
                // exists.
                Save();
            }
        }
        /// <summary>
        /// 是否是第一次改变视图模式
        /// </summary>
        private bool _isFirstChangeViewMode;

        /// <summary>
        /// 是否是第一次改变视图模式
        /// </summary>
        public bool IsFirstChangeViewMode
        {
            // On a newly created config this flag reads false, the bool default. It becomes true
            // only when a caller assigns true; the class itself never sets it.
            get { return _isFirstChangeViewMode; }
            set
            {
                _isFirstChangeViewMode = value;
                // One save per property change also applies to flags. Flipping this flag from
                // false to true and back produces two calls, and the second one leaves the stored
                // value as it started.
                Save();
            }
        }

        /// <summary>
        /// 是否第一次点击自动按钮
        /// </summary>
        private bool _isFirstClickAutoSelected;

        /// <summary>
        /// 是否第一次点击自动按钮
        /// </summary>
        public bool IsFirstClickAutoSelected
        {
            get { return _isFirstClickAutoSelected; }
            set
            {
                _isFirstClickAutoSelected = value;
                Save();
            }
        }

        /// <summary>
        /// 启动次数
        /// </summary>
        private int _startTimes;

        /// <summary>
        /// 启动次数
        /// </summary>
        public int StartTimes
        {
            // An increment such as StartTimes++ reads through this getter and writes once through
            // the setter. For example, 7 is read, 8 is stored and the object is saved holding 8:
            // one increment, one save call.
            get { return _startTimes; }
            set
            {
                // The setter applies no range check. In the default unchecked arithmetic context,
                // 2147483647 + 1 stores -2147483648 instead of throwing, unless the build turns
                // overflow checking on.
                _startTimes = value;
                Save();
            }
        }

        /// <summary>
        /// 最后一次启动时间戳
        /// </summary>
        private long _lastStartTimeStamp;

        /// <summary>
        /// 最后一次启动时间戳
        /// </summary>
        public long LastStartTimeStamp
        {
            // This class fixes no unit or epoch for the timestamp. A fresh config holds 0 here
            // until a caller assigns a value, so a 0 cannot be told apart from an explicit
            // assignment of 0.
            get { return _lastStartTimeStamp; }
            set
            {
                _lastStartTimeStamp = value;
                Save();
            }
        }

        /// <summary>
        /// 最后一次扫描Google时间戳
        /// </summary>
        private long _lastGoogleScanTimeStamp;

        /// <summary>
        /// 最后一次扫描Google时间戳
        /// </summary>
        public long LastGoogleScanTimeStamp
        {
            // Each scan kind has its own timestamp field. Setting the Google one leaves the Local
            // and Similar timestamps exactly as they were.
            get { return _lastGoogleScanTimeStamp; }
            set
            {
                _lastGoogleScanTimeStamp = value;
                Save();
            }
        }

        /// <summary>
        /// 最后一次扫描Local时间戳
        /// </summary>
        private long _lastLocalScanTimeStamp;

        /// <summary>
        /// 最后一次扫描Local时间戳
        /// </summary>
        public long LastLocalScanTimeStamp
        {
            // Same pattern as the Google timestamp: a long that is stored and saved on every
            // assignment, with no check that a new value is later than the previous one.
            get { return _lastLocalScanTimeStamp; }
            set
            {
                _lastLocalScanTimeStamp = value;
                Save();
            }
        }

        /// <summary>
        /// 最后一次扫描Similar时间戳
        /// </summary>
        private long _lastSimilarScanTimeStamp;

        /// <summary>
        /// 最后一次扫描Similar时间戳
        /// </summary>
        public long LastSimilarScanTimeStamp
        {
            get { return _lastSimilarScanTimeStamp; }
            set
            {
                _lastSimilarScanTimeStamp = value;
                Save();
            }
        }

        /// <summary>
        /// 清除次数
        /// </summary>
        private int _cleanTimes;

        /// <summary>
        /// 清除次数
        /// </summary>
        public int CleanTimes
        {
            // Like every counter here, this value only changes when a caller assigns it; nothing
            // in the class resets or decays it.
            get { return _cleanTimes; }
            set
            {
                _cleanTimes = value;
                Save();
            }
        }

        /// <summary>
        /// 是否第一次打开
        /// </summary>
        private bool _isFirstOpen;

        /// <summary>
        /// 是否第一次打开
        /// </summary>
        public bool IsFirstOpen
        {
            // IsFirstOpen and IsUpgradeOpen are independent fields. The class does not keep them
            // mutually exclusive, so both can be true or both false at the same moment.
            get { return _isFirstOpen; }
            set
            {
                _isFirstOpen = value;
                Save();
            }
        }

        /// <summary>
        /// 是否是更新打开
        /// </summary>
        private bool _isUpgradeOpen;

        /// <summary>
        /// 是否是更新打开
        /// </summary>
        public bool IsUpgradeOpen
        {
            get { return _isUpgradeOpen; }
            set
            {
                // Assigning this flag saves the whole object. Setting IsFirstOpen and
                // IsUpgradeOpen one after the other therefore means two separate save calls, and
                // the first call carries only the first change.
                _isUpgradeOpen = value;
                Save();
            }
        }

        /// <summary>
        /// 从前台程序启动时候的次数
        /// </summary>
        private int _gaFrontTimes;

        /// <summary>
        /// 从前台程序启动时候的次数
        /// </summary>
        public int GAFrontTimes
        {
            get { return _gaFrontTimes; }
            set
            {
                _gaFrontTimes = value;
                Save();
            }
        }

        /// <summary>
        /// 主窗口打开的次数
        /// </summary>
        private int _gaMainTimes;

        /// <summary>
        /// 主窗口打开的次数
        /// </summary>
        public int GAMainTimes
        {
            // When several counters are bumped in a row, for example GAMainTimes and then
            // GAClickScanTimes, each one triggers its own save call. There is no batching or
            // deferred flush.
            get { return _gaMainTimes; }
            set
            {
                _gaMainTimes = value;
                Save();
            }
        }

        /// <summary>
        /// 扫描操作点击次数
        /// </summary>
        private int _gaClickScanTimes;

        /// <summary>
        /// 扫描操作点击次数
        /// </summary>
        public int GAClickScanTimes
        {
            // Click counts and completion counts are stored in separate fields, and the class does
            // not relate them. Their values depend entirely on what callers assign, so one can be
            // higher or lower than the other.
            get { return _gaClickScanTimes; }
            set
            {
                _gaClickScanTimes = value;
                Save();
            }
        }

        /// <summary>
        /// 扫描完成时候的次数
        /// </summary>
        private int _gaScanTimes;

        /// <summary>
        /// 扫描完成时候的次数
        /// </summary>
        public int GAScanTimes
        {
            // Increments are not tied to GAClickScanTimes. For example, three clicks and two
            // completions leave 3 in GAClickScanTimes and 2 here, if callers bump each field once
            // per event.
            get { return _gaScanTimes; }
            set
            {
                _gaScanTimes = value;
                Save();
            }
        }

        /// <summary>
        /// 相似文件扫描完成时候的次数
        /// </summary>
        private int _gaSimilarTimes;

        /// <summary>
        /// 相似文件扫描完成时候的次数
        /// </summary>
        public int GASimilarTimes
        {
            // A separate counter for the similar-file scan. Updating it does not change
            // GAScanTimes, and updating GAScanTimes does not change it.
            get { return _gaSimilarTimes; }
            set
            {
                _gaSimilarTimes = value;
                Save();
            }
        }

        /// <summary>
        /// 相似文件点击Similar Images次数
        /// </summary>
        private int _gaClickSimilarTimes;

        /// <summary>
        /// 相似文件点击Similar Images次数
        /// </summary>
        public int GAClickSimilarTimes
        {
            get { return _gaClickSimilarTimes; }
            set
            {
                _gaClickSimilarTimes = value;
                Save();
            }
        }

        /// <summary>
        /// 点击删除的次数
        /// </summary>
        private int _gaRemoveTimes;

        /// <summary>
        /// 点击删除的次数
        /// </summary>
        public int GARemoveTimes
        {
            // The removal counters for the different modes are kept apart. None of these setters
            // also updates GARemoveTimes, so it is not maintained as a total across modes.
            get { return _gaRemoveTimes; }
            set
            {
                _gaRemoveTimes = value;
                Save();
            }
        }

        /// <summary>
        /// 监控模式点击删除次数
        /// </summary>
        private int _gaMonitorRemoveTimes;

        /// <summary>
        /// 监控模式点击删除次数
        /// </summary>
        public int GAMonitorRemoveTimes
        {
            get { return _gaMonitorRemoveTimes; }
            set
            {
                _gaMonitorRemoveTimes = value;
                Save();
            }
        }

        /// <summary>
        /// Google模式点击删除次数
        /// </summary>
        private int _gaGoogleRemovingTimes;

        /// <summary>
        /// Google模式点击删除次数
        /// </summary>
        public int GAGoogleRemovingTimes
        {
            // Uses the same stored-then-saved pattern. The name differs from its neighbours, but
            // it is still a plain int counter.
            get { return _gaGoogleRemovingTimes; }
            set
            {
                _gaGoogleRemovingTimes = value;
                Save();
            }
        }

        /// <summary>
        /// 删除后删除多久
        /// </summary>
        private int _gaRemovingTime;

        /// <summary>
        /// 删除后删除多久
        /// </summary>
        public int GARemovingTime
        {
            // Although it is named like a duration, it is stored as an int with no unit fixed by
            // this class. Assigning a value replaces the previous one rather than adding to it.
            get { return _gaRemovingTime; }
            set
            {
                _gaRemovingTime = value;
                Save();
            }
        }

        /// <summary>
        /// 监控模式删除后删除多久
        /// </summary>
        private int _gaMonitorRemovingTime;

        /// <summary>
        /// 监控模式删除后删除多久
        /// </summary>
        public int GAMonitorRemovingTime
        {
            // The monitor-mode counterpart of GARemovingTime. It is kept in its own field, so
            // setting one leaves the other unchanged.
            get { return _gaMonitorRemovingTime; }
            set
            {
                _gaMonitorRemovingTime = value;
                Save();
            }
        }

        /// <summary>
        /// 相似文件删除的次数
        /// </summary>
        private int _gaSimilarRemoveTimes;

        /// <summary>
        /// 相似文件删除的次数
        /// </summary>
        public int GASimilarRemoveTimes
        {
            get { return _gaSimilarRemoveTimes; }
            set
            {
                _gaSimilarRemoveTimes = value;
                Save();
            }
        }

        /// <summary>
        /// 点击图片预览鼠标移上次数
        /// </summary>
        private int _gaViewImageMouseOver;

        /// <summary>
        /// 点击图片预览鼠标移上次数
        /// </summary>
        public int GAViewImageMouseOver
        {
            get { return _gaViewImageMouseOver; }
            set
            {
                _gaViewImageMouseOver = value;
                Save();
            }
        }

        /// <summary>
        /// 点击查看大图
        /// </summary>
        private int _gaViewImageClick;

        /// <summary>
        /// 点击查看大图
        /// </summary>
        public int GAViewImageClick
        {
            get { return _gaViewImageClick; }
            set
            {
                _gaViewImageClick = value;
                Save();
            }
        }

        /// <summary>
        /// 查看扫描结果
        /// </summary>
        private int _gaScanResult;

        /// <summary>
        /// 查看扫描结果
        /// </summary>
        public int GAScanResult
        {
            // Whatever int the caller assigns is stored as is. For example, assigning 15 after
            // viewing a result replaces any earlier figure with 15.
            get { return _gaScanResult; }
            set
            {
                _gaScanResult = value;
                Save();
            }
        }

        /// <summary>
        /// 监控模式扫描结果数量
        /// </summary>
        private int _gaMonitorResult;

        /// <summary>
        /// 监控模式扫描结果数量
        /// </summary>
        public int GAMonitorResult
        {
            // Holds a quantity rather than an event count, so it is normally overwritten, not
            // incremented. For example, assigning 4 and then 9 leaves 9 stored.
            get { return _gaMonitorResult; }
            set
            {
                _gaMonitorResult = value;
                Save();
            }
        }

        /// <summary>
        /// 于PC调用尝试窗口次数
        /// </summary>
        private int _gaOpenTryWindow;

        /// <summary>
        /// 于PC调用尝试窗口次数
        /// </summary>
        public int GAOpenTryWindow
        {
            // There are three separate try-window counters: this one, the monitor one and
            // GoogleOpenTryWindow. Incrementing one of them never touches the other two.
            get { return _gaOpenTryWindow; }
            set
            {
                _gaOpenTryWindow = value;
                Save();
            }
        }

        /// <summary>
        /// 监控模式调用尝试窗口次数
        /// </summary>
        private int _gaMonitorTryWindow;

        /// <summary>
        /// 监控模式调用尝试窗口次数
        /// </summary>
        public int GAMonitorTryWindow
        {
            get { return _gaMonitorTryWindow; }
            set
            {
                _gaMonitorTryWindow = value;
                Save();
            }
        }

        /// <summary>
        /// Local门次数
        /// </summary>
        private int _gaLocalDoorTimes;

        /// <summary>
        /// Local门次数
        /// </summary>
        public int GALocalDoorTimes
        {
            // Each mode counter (Local, Google, Monitor) is independent. Their sum is never
            // computed or stored by this class.
            get { return _gaLocalDoorTimes; }
            set
            {
                _gaLocalDoorTimes = value;
                Save();
            }
        }

        /// <summary>
        /// Google门模式次数
        /// </summary>
        private int _gaGoogleTimes;

        /// <summary>
        /// Google门模式次数
        /// </summary>
        public int GAGoogleTimes
        {
            get { return _gaGoogleTimes; }
            set
            {
                _gaGoogleTimes = value;
                Save();
            }
        }

        /// <summary>
        /// 监控模式次数
        /// </summary>
        private int _gaMonitorTimes;

        /// <summary>
        /// 监控模式次数
        /// </summary>
        public int GAMonitorTimes
        {
            get { return _gaMonitorTimes; }
            set
            {
                _gaMonitorTimes = value;
                Save();
            }
        }

        /// <summary>
        /// 点击开启监控按钮的时间
        /// </summary>
        private int _gaOpenMonitorTime;

        /// <summary>
        /// 点击开启监控按钮的时间
        /// </summary>
        public int GAOpenMonitorTime
        {
            // An int with no unit or epoch defined here. It is saved on assignment exactly like
            // the counters around it.
            get { return _gaOpenMonitorTime; }
            set
            {
                _gaOpenMonitorTime = value;
                Save();
            }
        }

        /// <summary>
        /// 点击关闭监控按钮的时间
        /// </summary>
        private int _gaCloseMonitorTimes;

        /// <summary>
        /// 点击关闭监控按钮的时间
        /// </summary>
        public int GACloseMonitorTimes
        {
            // The name mixes Time and Times; use it as written. The property and the field it
            // backs follow the same pattern as every other counter.
            get { return _gaCloseMonitorTimes; }
            set
            {
                _gaCloseMonitorTimes = value;
                Save();
            }
        }

        /// <summary>
        /// Monitor开门的情况次数
        /// </summary>
        private int _gaMonitorOpenTimes;

        /// <summary>
        /// Monitor开门的情况次数
        /// </summary>
        public int GAMonitorOpenTimes
        {
            // Saved on every assignment, with no relation to GAMonitorTimes or GAMonitorViewTimes
            // maintained by the class.
            get { return _gaMonitorOpenTimes; }
            set
            {
                _gaMonitorOpenTimes = value;
                Save();
            }
        }

        /// <summary>
        /// Monitor界面出来的情况
        /// </summary>
        private int _gaMonitorViewTimes;

        /// <summary>
        /// Monitor界面出来的情况
        /// </summary>
        public int GAMonitorViewTimes
        {
            get { return _gaMonitorViewTimes; }
            set
            {
                _gaMonitorViewTimes = value;
                Save();
            }
        }

        /// <summary>
        /// 点击关闭提醒按钮的情况
        /// </summary>
        private int _gaMonitorCloseTime;

        /// <summary>
        /// 点击关闭提醒按钮的情况
        /// </summary>
        public int GAMonitorCloseTime
        {
            get { return _gaMonitorCloseTime; }
            set
            {
                _gaMonitorCloseTime = value;
                Save();
            }
        }

        /// <summary>
        /// 点击扫描按钮返回主界面
        /// </summary>
        private int _gaBackScanTimes;

        /// <summary>
        /// 点击扫描按钮返回主界面
        /// </summary>
        public int GABackScanTimes
        {
            get { return _gaBackScanTimes; }
            set
            {
                _gaBackScanTimes = value;
                Save();
            }
        }

        /// <summary>
        /// 开启监控提醒tips的情况
        /// </summary>
        private int _gaOpenMonitorMsgTimes;

        /// <summary>
        /// 开启监控提醒tips的情况
        /// </summary>
        public int GAOpenMonitorMsgTimes
        {
            get { return _gaOpenMonitorMsgTimes; }
            set
            {
                _gaOpenMonitorMsgTimes = value;
                Save();
            }
        }

        /// <summary>
        /// Google模式选择文件夹次数
        /// </summary>
        private int _googlePathDlgTimes;

        /// <summary>
        /// Google模式选择文件夹次数
        /// </summary>
        public int GooglePathDlgTimes
        {
            // The Google-prefixed counters are separate from GA-prefixed ones such as
            // GAGoogleTimes. Changing one family never updates the other.
            get { return _googlePathDlgTimes; }
            set
            {
                _googlePathDlgTimes = value;
                Save();
            }
        }

        /// <summary>
        /// 主界面按钮点击次数
        /// </summary>
        private int _googleMainTimes;

        /// <summary>
        /// 主界面按钮点击次数
        /// </summary>
        public int GoogleMainTimes
        {
            get { return _googleMainTimes; }
            set
            {
                _googleMainTimes = value;
                Save();
            }
        }

        /// <summary>
        /// 扫描按钮点击操作次数
        /// </summary>
        private int _googleClickScanTimes;

        /// <summary>
        /// 扫描按钮点击操作次数
        /// </summary>
        public int GoogleClickScanTimes
        {
            get { return _googleClickScanTimes; }
            set
            {
                _googleClickScanTimes = value;
                Save();
            }
        }

        /// <summary>
        /// 扫描可以进入页面的次数
        /// </summary>
        private int _googleScanPageTimes;

        /// <summary>
        /// 扫描可以进入页面的次数
        /// </summary>
        public int GoogleScanPageTimes
        {
            get { return _googleScanPageTimes; }
            set
            {
                _googleScanPageTimes = value;
                Save();
            }
        }

        /// <summary>
        /// 扫描有读取到数据时，扫描结果页面的次数
        /// </summary>
        private int _googleScanHaveData;

        /// <summary>
        /// 扫描有读取到数据时，扫描结果页面的次数
        /// </summary>
        public int GoogleScanHaveData
        {
            get { return _googleScanHaveData; }
            set
            {
                _googleScanHaveData = value;
                Save();
            }
        }

        /// <summary>
        /// Google重复照片的组数
        /// </summary>
        private int _googleDuplicateTimes;

        /// <summary>
        /// Google重复照片的组数
        /// </summary>
        public int GoogleDuplicateTimes
        {
            // Stores a group count supplied by the caller. Assigning 12 after a scan stores 12 and
            // replaces the previous figure rather than adding to it.
            get { return _googleDuplicateTimes; }
            set
            {
                _googleDuplicateTimes = value;
                Save();
            }
        }

        /// <summary>
        /// 打开Try窗口的次数
        /// </summary>
        private int _googleOpenTryWindow;

        /// <summary>
        /// 打开Try窗口的次数
        /// </summary>
        public int GoogleOpenTryWindow
        {
            get { return _googleOpenTryWindow; }
            set
            {
                _googleOpenTryWindow = value;
                Save();
            }
        }

        /// <summary>
        /// 扫描中显示路径成加载样式的次数
        /// </summary>
        private int _googlePathLoading;

        /// <summary>
        /// 扫描中显示路径成加载样式的次数
        /// </summary>
        public int GooglePathLoading
        {
            get { return _googlePathLoading; }
            set
            {
                _googlePathLoading = value;
                // Saves after each assignment. Bumping this during a scan therefore produces one
                // save call per bump, not one call when the scan ends.
                Save();
            }
        }

        /// <summary>
        /// 是否显示打折弹框
        /// </summary>
        private bool _isShowDiscountDlg;

        /// <summary>
        /// 是否显示打折弹框
        /// </summary>
        public bool IsShowDiscountDlg
        {
            // False on a fresh config. It only turns true when a caller assigns true, and it stays
            // true across restarts once that value has been saved.
            get { return _isShowDiscountDlg; }
            set
            {
                _isShowDiscountDlg = value;
                Save();
            }
        }

        /// <summary>
        /// 出发打折弹框的计数
        /// </summary>
        private int _gaDiscountCount;

        /// <summary>
        /// 出发打折弹框的计数
        /// </summary>
        public int GADiscountCount
        {
            get { return _gaDiscountCount; }
            set
            {
                _gaDiscountCount = value;
                Save();
            }
        }

        /// <summary>
        /// 站位
        /// </summary>
        private int _gaDiscountCopy;

        /// <summary>
        /// 站位
        /// </summary>
        public int GADiscountCopy
        {
            // Persisted and saved on assignment like every other counter. Nothing in this class
            // reads or derives anything from it.
            get { return _gaDiscountCopy; }
            set
            {
                _gaDiscountCopy = value;
                Save();
            }
        }

        /// <summary>
        /// 是否显示扫描中可点击折叠锁图片的提示（只显示一次）
        /// </summary>
        private bool _isFoldLockTips;

        /// <summary>
        /// 是否显示扫描中可点击折叠锁图片的提示（只显示一次）
        /// </summary>
        public bool IsFoldLockTips
        {
            // Like the other flags, the stored value survives restarts. Whether the tip appears
            // again depends only on what callers assign here.
            get { return _isFoldLockTips; }
            set
            {
                _isFoldLockTips = value;
                Save();
            }
        }

        /// <summary>
        /// 扫描展开折叠页的次数
        /// </summary>
        private int _scanLockTimes;

        /// <summary>
        /// 扫描展开折叠页的次数
        /// </summary>
        public int ScanLockTimes
        {
            get { return _scanLockTimes; }
            set
            {
                _scanLockTimes = value;
                Save();
            }
        }

        /// <summary>
        /// google drive路径加载次数
        /// </summary>
        private int _gdPathLoadingTimes;

        /// <summary>
        /// google drive路径加载次数
        /// </summary>
        public int GDPathLoadingTimes
        {
            // The loading count and the success count are kept in separate fields. The class never
            // derives one from the other or checks that successes stay at or below attempts.
            get { return _gdPathLoadingTimes; }
            set
            {
                _gdPathLoadingTimes = value;
                Save();
            }
        }

        /// <summary>
        /// google drive路径加载完成次数
        /// </summary>
        private int _gdPathLoadSuccessTimes;

        /// <summary>
        /// google drive路径加载完成次数
        /// </summary>
        public int GDPathLoadSuccessTimes
        {
            get { return _gdPathLoadSuccessTimes; }
            set
            {
                _gdPathLoadSuccessTimes = value;
                Save();
            }
        }

        /// <summary>
        /// 相似图片点击Settingg按钮
        /// </summary>
        private int _gaSimlarSettingTimes;

        /// <summary>
        /// 相似图片点击Settingg按钮
        /// </summary>
        public int GASimlarSettingTimes
        {
            // The name is used exactly as written: the property and its backing field both carry
            // the Simlar spelling, and the XML element name may follow the property name.
            get { return _gaSimlarSettingTimes; }
            set
            {
                _gaSimlarSettingTimes = value;
                Save();
            }
        }

        /// <summary>
        /// 第二次打开重新扫描提示次数
        /// </summary>
        private int _gaRemindScanTimes;

        /// <summary>
        /// 第二次打开重新扫描提示次数
        /// </summary>
        public int GARemindScanTimes
        {
            // The three Remind counters (scan, view, close) are updated independently. Each
            // assignment saves the whole object once.
            get { return _gaRemindScanTimes; }
            set
            {
                _gaRemindScanTimes = value;
                Save();
            }
        }

        /// <summary>
        /// 重新扫描提示弹出后出现的总次数
        /// </summary>
        private int _gaRemindViewTimes;

        /// <summary>
        /// 重新扫描提示弹出后出现的总次数
        /// </summary>
        public int GARemindViewTimes
        {
            get { return _gaRemindViewTimes; }
            set
            {
                _gaRemindViewTimes = value;
                Save();
            }
        }

        /// <summary>
        /// 重新扫描点击关闭按钮次数
        /// </summary>
        private int _gaRemindCloseTimes;

        /// <summary>
        /// 重新扫描点击关闭按钮次数
        /// </summary>
        public int GARemindCloseTimes
        {
            get { return _gaRemindCloseTimes; }
            set
            {
                _gaRemindCloseTimes = value;
                Save();
            }
        }

        /// <summary>
        /// This field has no description. It defaults to false on a new config and is stored
        /// through its setter like the other flags.
        /// </summary>
        private bool _isScannedMonitorDlg;

        public bool IsScannedMonitorDlg
        {
            get { return _isScannedMonitorDlg; }
            set
            {
                _isScannedMonitorDlg = value;
                Save();
            }
        }

        /// <summary>
        /// 版本
        /// </summary>
        private string _computerVersion;

        /// <summary>
        /// 版本
        /// </summary>
        public string ComputerVersion
        {
            // This is the only reference-typed value. It is null on a fresh config, and the setter
            // accepts null or any other string without checks and saves it.
            get { return _computerVersion; }
            set
            {
                _computerVersion = value;
                Save();
            }
        }

        /// <summary>
        /// Every property setter above calls this, so its cost is paid on each single field change.
        /// While the static constructor is still loading, _instance is null and nothing is saved.
        /// </summary>
        public void Save()
        {
            // _instance is static, so this check only tests whether the shared object has been
            // published. It does not test whether this object is that instance.
            if (_instance != null)
            {
                // ConfigManager receives the entire object each time, not just the changed field.
                // Every stored value is passed along with a single counter change.
                ConfigManager.Instance.Save(this);
            }
        }
    }
}
