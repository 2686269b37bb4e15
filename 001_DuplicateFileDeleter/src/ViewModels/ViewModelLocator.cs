/*
 * Central lookup for the view models. A static constructor registers a NavigationService keyed by
 * PageToken in SimpleIoc.Default and binds each token to a factory for its view model. Instance
 * getters then fetch each view model from that container and store it in a private field. The
 * matching Last* property reads that field back without touching the container, so a Last* value
 * stays null until its getter has been read on this locator instance. Registration runs once for
 * the type and is skipped when IsInDesignModeStatic is true.
 */
using DuplicateFileDeleter.ViewModels.UserControls;
using DuplicateFileDeleter.Enums.Base;
using TS.MvvmLight;
using TS.MvvmLight.Ioc;
using TS.MvvmLight.Views;
using DuplicateFileDeleter.Common.Bases;

namespace DuplicateFileDeleter.ViewModels
{
    public class ViewModelLocator : NotifyPropertyChanged
    {
        /// <summary>
        /// These fields hold the most recent object each getter returned. They are per locator
        /// instance, so two locators track their Last* values separately even though both read the
        /// same container.
        /// </summary>
        private MainWindowVM _mainWindow;
        private HomePageVM _homePage;
        private ExcludePathDlgVM _excludePathDlg;
        private FileTypeDlgVM _fileTypeDlg;
        private ErrorPathDlgVM _errorPathDlg;
        private ScanPageVM _scanPage;
        private GDFolderDlgVM _gdFolderDlg;
        private SimilarImageVM _similarImagePage;
        private MonitorDlgVM _monitorDlg;
        private MonitorMessageVM _monitorMsgDlg;
        private FileSelectVM _fileSelect;
        private SimilarSelectVM _similarSelect;
        /// <summary>
        /// Written by the ToolBoxSelect getter; no Last* property reads this field.
        /// </summary>
        private ToolBoxSelectVM _toolBoxSelect;
        private TypeChoiceVM _typeChoice;
        private PathTypeSelectVM _pathTypeSelect;
        private CloudPathSelectVM _cloudPathSelect;
        private LocalFolderSelectVM _localFolderSelect;
        private FileScanSettingDlgVM _fileScanSettingDlg;
        private OpenSelectFileDlgVM _openFileDlg;
        /// <summary>
        /// No getter or token registration in this class refers to this field.
        /// </summary>
        private DiskAnalyticsVM _diskAnalytics;
        private DiskHomeVM _diskHome;
        private DiskScanVM _diskScan;

        /// <summary>
        /// As a static constructor, this runs once, before the first locator is created or any
        /// static member is used. Registration is therefore in place before any getter below can
        /// ask the container for a view model.
        /// </summary>
        static ViewModelLocator()
        {
            // When IsInDesignModeStatic is true, the container gets neither the navigation service
            // nor any page factory from this class.
            if (!ViewModelBase.IsInDesignModeStatic)
            {
                // Must come before RegisterPages, which fetches this same service from the
                // container to attach the factories.
                SimpleIoc.Default.Register<NavigationService<PageToken>>();
                RegisterPages();
            }
        }

        /// <summary>
        /// Links each PageToken to a factory that builds a new view model. The navigation service
        /// puts each object made here in the container, so the getters below return and record it.
        /// </summary>
        private static void RegisterPages()
        {
            // Each lambda only calls a constructor. This class does not decide when or how often a
            // factory runs.
            NavigationService<PageToken> navigate = SimpleIoc.Default.GetInstance<NavigationService<PageToken>>();
            navigate.Register(PageToken.MainWindow, () => new MainWindowVM());
            navigate.Register(PageToken.HomePage, () => new HomePageVM());
            navigate.Register(PageToken.DiskHomePage, () => new DiskHomeVM());
            navigate.Register(PageToken.ExcludePathDlg, () => new ExcludePathDlgVM());
            navigate.Register(PageToken.FileTypeDlg, () => new FileTypeDlgVM());
            navigate.Register(PageToken.ErrorPathDlg, () => new ErrorPathDlgVM());
            // Token names do not always match view model names: ScanPath maps to ScanPageVM,
            // DiskScanPath to DiskScanVM, DiskHomePage to DiskHomeVM, OpenSelectFile to
            // OpenSelectFileDlgVM. Search by type when tracing a page.
            navigate.Register(PageToken.ScanPath, () => new ScanPageVM());
            navigate.Register(PageToken.GDFolderDlg, () => new GDFolderDlgVM());
            navigate.Register(PageToken.DiskScanPath, () => new DiskScanVM());
            navigate.Register(PageToken.SimilarImagePage, () => new SimilarImageVM());
            navigate.Register(PageToken.MonitorDlg, () => new MonitorDlgVM());
            navigate.Register(PageToken.MonitorMsgDlg, () => new MonitorMessageVM());
            navigate.Register(PageToken.FileSelect, () => new FileSelectVM());
            navigate.Register(PageToken.SimilarSelect, () => new SimilarSelectVM());
            navigate.Register(PageToken.TypeChoice, () => new TypeChoiceVM());
            navigate.Register(PageToken.PathTypeSelect, () => new PathTypeSelectVM());
            navigate.Register(PageToken.CloudPathSelect, () => new CloudPathSelectVM());
            navigate.Register(PageToken.LocalFolderSelect, () => new LocalFolderSelectVM());
            navigate.Register(PageToken.FileScanSettingDlg, () => new FileScanSettingDlgVM());
            navigate.Register(PageToken.ToolBoxSelect, () => new ToolBoxSelectVM());
            // Each of the 21 view model getters below has a matching token registered above, so
            // adding a page means adding both a line here and a getter.
            navigate.Register(PageToken.OpenSelectFile, () => new OpenSelectFileDlgVM());
        }

        /// <summary>
        /// 提供程序导航服务
        /// </summary>
        public NavigationService<PageToken> Navigate
        {
            get
            {
                // Not cached in a field; each read asks the container again.
                return SimpleIoc.Default.GetInstance<NavigationService<PageToken>>();
            }
        }
        #region last_view_Models
        /// <summary>
        /// 上一次显示MainWindow时的ViewModel
        /// </summary>
        public MainWindowVM LastMainWindow { get { return _mainWindow; } }

        /// <summary>
        /// 上一次显示Homepage时的Viewmodel
        /// </summary>
        public HomePageVM LastHomePage { get { return _homePage; } }

        /// <summary>
        /// 上一次显示ExcludePathDlg时的ViewModel
        /// </summary>
        public ExcludePathDlgVM LastExcludePathDlg { get { return _excludePathDlg; } }

        /// <summary>
        /// 上一次显示FileTypeDlg时的ViewModel
        /// </summary>
        public FileTypeDlgVM LastFileTypeDlg { get { return _fileTypeDlg; } }

        /// <summary>
        /// 上一次显示ScanPage时的ViewModel
        /// </summary>
        public ScanPageVM LastScanPage { get { return _scanPage; } }

        /// <summary>
        /// 上一次显示ErrorPageDlg时的VIewModel
        /// </summary>
        public ErrorPathDlgVM LastErrorPageDlg { get { return _errorPathDlg; } }

        /// <summary>
        /// Set only by the OpenFileDlg getter. Like every Last* property, it is a plain field read,
        /// and nothing in this class raises a property change when a getter overwrites the field.
        /// </summary>
        public OpenSelectFileDlgVM LastOpenFileDlgVM { get { return _openFileDlg; } }

        /// <summary>
        /// 上一次显示SimilarImagePage时的VIewModel
        /// </summary>
        public SimilarImageVM LastSimilarImagePage { get { return _similarImagePage; } }

        /// <summary>
        /// 上一次显示GDFolderDlg时的ViewModel
        /// </summary>
        public GDFolderDlgVM LastGDFolderPage { get { return _gdFolderDlg; } }

        /// <summary>
        /// 上一次显示MonitorDlg时的ViewModel
        /// </summary>
        public MonitorDlgVM LastMonitorPage { get { return _monitorDlg; } }

        /// <summary>
        /// Set only by the MonitorMsgDlg getter; null until that getter has been read on this
        /// instance.
        /// </summary>
        public MonitorMessageVM LastMonitorMsgPage { get { return _monitorMsgDlg; } }

        /// <summary>
        /// 上一次显示FileSelect页时的ViewModel
        /// </summary>
        public FileSelectVM LastFileSelectVM { get { return _fileSelect; } }

        /// <summary>
        /// Filled in by the DiskHome getter below.
        /// </summary>
        public DiskHomeVM LastDiskHomeVm { get { return _diskHome; } }

        /// <summary>
        /// 上一次显示SimilarSelect页时的ViewModel
        /// </summary>
        public SimilarSelectVM LastSimilarSelectVM { get { return _similarSelect; } }

        /// <summary>
        /// 上一次显示TypeChoice页时的ViewModel
        /// </summary>
        public TypeChoiceVM LastTypeChoiceVM { get { return _typeChoice; } }

        /// <summary>
        /// 上一次显示PathTypeSelect页时的ViewModel
        /// </summary>
        public PathTypeSelectVM LastPathTypeSelectVM { get { return _pathTypeSelect; } }

        /// <summary>
        /// 上一次显示CloudPathSelect页时的ViewModel
        /// </summary>
        public CloudPathSelectVM LastCloudPathSelectVM { get { return _cloudPathSelect; } }

        /// <summary>
        /// 上一次显示LocalFolderSelect页时的ViewModel
        /// </summary>
        public LocalFolderSelectVM LastLocalFolderSelectVM { get { return _localFolderSelect; } }

        /// <summary>
        /// 上一次显示FileScanSettingDlg页时的ViewModel
        /// </summary>
        public FileScanSettingDlgVM LastFileScanSettingDlgVM { get { return _fileScanSettingDlg; } }

        /// <summary>
        /// 上一次显示DiskScanPage页时的ViewModel
        /// </summary>
        public DiskScanVM LastDiskScanVm { get { return _diskScan; } }
        #endregion

        #region view_Models
        /// <summary>
        /// Gets the MainWindow property which provides access to the MainWindowVM.
        /// </summary>
        public MainWindowVM MainWindow
        {
            get
            {
                // Reading MainWindow overwrites LastMainWindow as a side effect. Any binding or
                // code that evaluates this getter changes what LastMainWindow reports afterwards.
                _mainWindow = SimpleIoc.Default.GetInstance<MainWindowVM>();
                return _mainWindow;
            }
        }

        /// <summary>
        /// 提供HomepageVM的资源
        /// </summary>
        public HomePageVM HomePage
        {
            get
            {
                // Same pattern as MainWindow: fetch from the container, record in the field behind
                // LastHomePage, return it.
                _homePage = SimpleIoc.Default.GetInstance<HomePageVM>();
                return _homePage;
            }
        }

        /// <summary>
        /// 提供ExcludePATHDLGVM的资源
        /// </summary>
        public ExcludePathDlgVM ExcludePathDlg
        {
            get
            {
                // Records the fetched object for LastExcludePathDlg.
                _excludePathDlg = SimpleIoc.Default.GetInstance<ExcludePathDlgVM>();
                return _excludePathDlg;
            }
        }

        /// <summary>
        /// 提供FileTypeDlgVM的资源
        /// </summary>
        public FileTypeDlgVM FileTypeDlg
        {
            get
            {
                // Records the fetched object for LastFileTypeDlg.
                _fileTypeDlg = SimpleIoc.Default.GetInstance<FileTypeDlgVM>();
                return _fileTypeDlg;
            }
        }

        /// <summary>
        /// 提供ErrorPathDlgVM的资源
        /// </summary>
        public ErrorPathDlgVM ErrorPathDlg
        {
            get
            {
                // Records the fetched object for LastErrorPageDlg; the Last property's name says
                // Page while this getter says Path.
                _errorPathDlg = SimpleIoc.Default.GetInstance<ErrorPathDlgVM>();
                return _errorPathDlg;
            }
        }

        public OpenSelectFileDlgVM OpenFileDlg
        {
            get
            {
                // Records the fetched object for LastOpenFileDlgVM.
                _openFileDlg = SimpleIoc.Default.GetInstance<OpenSelectFileDlgVM>();
                return _openFileDlg;
            }
        }

        /// <summary>
        /// 提供SCANPAGEVM的资源
        /// </summary>
        public ScanPageVM ScanPage
        {
            get
            {
                // Only a read of ScanPage sets LastScanPage.
                _scanPage = SimpleIoc.Default.GetInstance<ScanPageVM>();
                return _scanPage;
            }
        }

        /// <summary>
        /// 提供SimilarImagePageVm的资源
        /// </summary>
        public SimilarImageVM SimilarImagePage
        {
            get
            {
                // Records the fetched object for LastSimilarImagePage.
                _similarImagePage = SimpleIoc.Default.GetInstance<SimilarImageVM>();
                return _similarImagePage;
            }
        }

        /// <summary>
        /// 提供GDFolderDlgVM的资源
        /// </summary>
        public GDFolderDlgVM GDFolderDlg
        {
            get
            {
                // Records the fetched object for LastGDFolderPage; the Last property's name uses
                // Page where this getter uses Dlg.
                _gdFolderDlg = SimpleIoc.Default.GetInstance<GDFolderDlgVM>();
                return _gdFolderDlg;
            }
        }

        /// <summary>
        /// 提供MonitorDlgVM的资源
        /// </summary>
        public MonitorDlgVM MonitorDlg
        {
            get
            {
                // Records the fetched object for LastMonitorPage.
                _monitorDlg = SimpleIoc.Default.GetInstance<MonitorDlgVM>();
                return _monitorDlg;
            }
        }

        public MonitorMessageVM MonitorMsgDlg
        {
            get
            {
                // Records the fetched object for LastMonitorMsgPage.
                _monitorMsgDlg = SimpleIoc.Default.GetInstance<MonitorMessageVM>();
                return _monitorMsgDlg;
            }
        }

        public FileSelectVM FileSelect
        {
            get
            {
                // Records the fetched object for LastFileSelectVM.
                _fileSelect = SimpleIoc.Default.GetInstance<FileSelectVM>();
                return _fileSelect;
            }
        }

        /// <summary>
        /// 提供SimilarSelect页的资源
        /// </summary>
        public SimilarSelectVM SimilarSelect
        {
            get
            {
                // Records the fetched object for LastSimilarSelectVM.
                _similarSelect = SimpleIoc.Default.GetInstance<SimilarSelectVM>();
                return _similarSelect;
            }
        }

        /// <summary>
        /// 提供TypeChoice页的资源
        /// </summary>
        public TypeChoiceVM TypeChoice
        {
            get
            {
                // Records the fetched object for LastTypeChoiceVM.
                _typeChoice = SimpleIoc.Default.GetInstance<TypeChoiceVM>();
                return _typeChoice;
            }
        }

        /// <summary>
        /// 提供PathTypeSelect页的资源
        /// </summary>
        public PathTypeSelectVM PathTypeSelect
        {
            get
            {
                // Records the fetched object for LastPathTypeSelectVM.
                _pathTypeSelect = SimpleIoc.Default.GetInstance<PathTypeSelectVM>();
                return _pathTypeSelect;
            }
        }

        /// <summary>
        /// 提供CloudPathSelect页的资源
        /// </summary>
        public CloudPathSelectVM CloudPathSelect
        {
            get
            {
                // Records the fetched object for LastCloudPathSelectVM.
                _cloudPathSelect = SimpleIoc.Default.GetInstance<CloudPathSelectVM>();
                return _cloudPathSelect;
            }
        }

        /// <summary>
        /// 提供LocalFolderSelect页的资源
        /// </summary>
        public LocalFolderSelectVM LocalFolderSelect
        {
            get
            {
                // Records the fetched object for LastLocalFolderSelectVM.
                _localFolderSelect = SimpleIoc.Default.GetInstance<LocalFolderSelectVM>();
                return _localFolderSelect;
            }
        }

        /// <summary>
        /// 提供FileScanSettingDlg页的资源
        /// </summary>
        public FileScanSettingDlgVM FileScanSettingDlg
        {
            get
            {
                // Records the fetched object for LastFileScanSettingDlgVM.
                _fileScanSettingDlg = SimpleIoc.Default.GetInstance<FileScanSettingDlgVM>();
                return _fileScanSettingDlg;
            }
        }

        /// <summary>
        /// 提供ToolBoxSelect页的资源
        /// </summary>
        public ToolBoxSelectVM ToolBoxSelect
        {
            get
            {
                // The field is written here, but no Last* property exposes it, so callers can only
                // reach this view model through this getter.
                _toolBoxSelect = SimpleIoc.Default.GetInstance<ToolBoxSelectVM>();
                return _toolBoxSelect;
            }
        }

        /// <summary>
        /// 提供DiskHome页的资源
        /// </summary>
        public DiskHomeVM DiskHome
        {
            get
            {
                // Reading this property updates LastDiskHomeVm.
                _diskHome = SimpleIoc.Default.GetInstance<DiskHomeVM>();
                return _diskHome;
            }
        }

        /// <summary>
        /// 提供DiskScanVM页的资源
        /// </summary>
        public DiskScanVM DiskScan
        {
            get
            {
                // Reading this property updates LastDiskScanVm.
                _diskScan = SimpleIoc.Default.GetInstance<DiskScanVM>();
                return _diskScan;
            }
        }
        #endregion
    }
}
