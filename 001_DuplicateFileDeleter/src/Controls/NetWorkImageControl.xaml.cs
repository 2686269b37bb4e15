/*
 * Shows an image whose bytes come from one of two sources: a web download of UrlPath, or, when
 * IsGetByte is set, the download service for http paths and a local file read for other paths.
 * When the control is loaded, UpdateSource switches the overlays to the loading state, awaits
 * CallServiceAsync for the bytes, and then either decodes them into ImageContorl or shows the
 * failure overlay. AdornerType is the only place that toggles the loading grid, the failure grid,
 * the spinner and the image, and rotateAnimation drives the spinner.
 */
using DuplicateFileApi;
using DuplicateFileApi.ApiCommon.FriendlyHelper;
using DuplicateFileDeleter.Enums.DuplicateFile;
using NLog;
using System;
using System.Net;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace DuplicateFileDeleter.Controls {
    /// <summary>
    /// NetWork Image
    /// </summary>
    public partial class NetWorkImageControl : UserControl {
        #region Loggers

        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
        #endregion

        #region Dependency objects

        //Load from Url path
        public static readonly DependencyProperty UrlPathProperty = DependencyProperty.Register("UrlPath", typeof(string), typeof(NetWorkImageControl), new PropertyMetadata(null));

        public string UrlPath {
            get { return (string)GetValue(UrlPathProperty); }
            set { SetValue(UrlPathProperty, value); }
        }
        //File Category
        public static readonly DependencyProperty ShowFileCategoryProperty = DependencyProperty.Register("ShowFileCategory", typeof(FileCategory), typeof(NetWorkImageControl), new PropertyMetadata(FileCategory.None));

        public FileCategory ShowFileCategory {
            get { return (FileCategory)GetValue(ShowFileCategoryProperty); }
            set { SetValue(ShowFileCategoryProperty, value); }
        }
        //Load from Service IcoOption
        public static readonly DependencyProperty IsGetByteProperty = DependencyProperty.Register("IsGetByte", typeof(bool), typeof(NetWorkImageControl), new PropertyMetadata(false));

        public bool IsGetByte {
            get { return (bool)GetValue(IsGetByteProperty); }
            set { SetValue(IsGetByteProperty, value); }
        }

        #endregion

        public NetWorkImageControl() {
            InitializeComponent();
            // The fetch waits for Loaded so that bindings on UrlPath, ShowFileCategory and
            // IsGetByte are already applied. Loaded can fire again if the control is re-added to
            // the visual tree, which repeats the whole load.
            this.Loaded += UserControl_Loaded;
        }

        void UserControl_Loaded(object sender, RoutedEventArgs e) {
            // The returned Task is not awaited, so the handler returns while the load is still
            // running.
            this.UpdateSource();
        }

        /// <summary>
        /// 加载
        /// </summary>
        private async Task UpdateSource() {

            // The old image is cleared before fetching, so a reload never briefly shows the
            // previous picture.
            this.ImageContorl.Source = null;
            this.AdornerType(LoadedType.Loading);
            var bytes = await CallServiceAsync();

            if (bytes != null) {
                using (var ms = HelpTools.BytesToStreamObj(bytes)) {
                    //显示ico

                    var image = new BitmapImage();
                    image.BeginInit();
                    image.StreamSource = ms;
                    // OnLoad decodes the whole stream during EndInit, which lets the using block
                    // dispose the MemoryStream right after without breaking the image;
                    // IgnoreImageCache stops WPF from reusing a cached decode.
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    image.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
                    image.EndInit();
                    this.ImageContorl.Source = image;

                }
                this.AdornerType(LoadedType.Success);

            } else {
                this.AdornerType(LoadedType.LoadedFail);
            }
        }

        /// <summary>
        /// 数据状态调整:加载中、加载失败、加载完成
        /// </summary>
        private void AdornerType(LoadedType loaded) {
            switch (loaded) {
                case LoadedType.Loading:
                    this.Grid_Loading.Visibility = Visibility.Visible;
                    this.Grid_Failed.Visibility = Visibility.Hidden;
                    // The spinner animation is started here and is not stopped by the other
                    // states; those states only hide the spinner.
                    loadingGif.Visibility = Visibility.Visible;
                    this.rotateAnimation();
                    break;
                case LoadedType.LoadedFail:
                    this.Grid_Loading.Visibility = Visibility.Hidden;
                    this.Grid_Failed.Visibility = Visibility.Visible;
                    loadingGif.Visibility = Visibility.Hidden;
                    this.ImageContorl.Visibility = Visibility.Collapsed;
                    break;
                case LoadedType.Success:
                    this.Grid_Loading.Visibility = Visibility.Collapsed;
                    this.Grid_Failed.Visibility = Visibility.Hidden;
                    loadingGif.Visibility = Visibility.Hidden;
                    this.ImageContorl.Visibility = Visibility.Visible;
                    // Uniform scales the image to fit while keeping its aspect ratio.
                    this.ImageContorl.Stretch = System.Windows.Media.Stretch.Uniform;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 旋转重复...loading
        /// </summary>
        private void rotateAnimation() {
            DoubleAnimation rotationAnimation = new DoubleAnimation();
            rotationAnimation.From = 0.0;
            rotationAnimation.To = 360;
            rotationAnimation.RepeatBehavior = RepeatBehavior.Forever;
            // One full turn every 0.7 seconds, repeated until the animation is replaced.
            rotationAnimation.Duration = TimeSpan.FromSeconds(0.7);
            loadingRotateTransform.BeginAnimation(RotateTransform.AngleProperty, rotationAnimation);
        }

        /// <summary>
        /// 获取Byte[]
        /// </summary>
        private byte[] GetByte(string categoriesInfo = null) {

            if (!string.IsNullOrWhiteSpace(UrlPath)) {
                // Paths of the Http jump type go to the resolved download service together with
                // the category string; a null category is sent as an empty string.
                if (DuplicateFileDeleter.Common.Models.TypeExtensions.StartsWithOfType(UrlPath, DuplicateFileDeleter.Enums.Common.JumpType.Http)) {
                    IDownLoadService iDownLoadService = ModuleExtensions.Resolve<IDownLoadService>();
                    return iDownLoadService.GetComBinCategoriesPath(UrlPath, categoriesInfo == null ? string.Empty : categoriesInfo);
                } else {
                    //离线替换路径
                    string rootPath = DuplicateFileDeleter.Common.Models.TypeExtensions.Replace(DuplicateFileDeleter.Common.ApplicationData.Store.StoreCore.OfflineFilePath, "\\", DuplicateFileDeleter.Common.Models.TypeExtensions.JoinLeft(InternalNames.ResourcesNames.OfflineStoreFolder, "\\"));
                    // Only paths that contain the offline store folder name are rewritten against
                    // rootPath, which is built from StoreCore.OfflineFilePath; any other non-http
                    // path is read as given.
                    string path = UrlPath.Contains(InternalNames.ResourcesNames.OfflineStoreFolder) ? DuplicateFileDeleter.Common.Models.TypeExtensions.Replace(UrlPath, InternalNames.ResourcesNames.OfflineStoreFolder, rootPath) : UrlPath;
                    return FileHelpers.ReadByteFile.Read(path);
                }
            } else {
                return null;
            }

        }

        /// <summary>
        /// 调用服务
        /// </summary>
        /// <param name="cookie">cookie传入</param>
        public async Task<byte[]> CallServiceAsync(string cookie = null) {

            if (IsGetByte) {
                // Yield makes the caller's await return before GetByte's synchronous I/O runs, so
                // UpdateSource's loading state takes effect first.
                await Task.Yield();
                string projectPath = (string)Application.Current.Properties["ProjectPath"];
                // The category string has the form "+{ProjectPath}={category}", for example
                // "+C:\proj=None" when ShowFileCategory is left at its default. The cast throws if
                // the ProjectPath entry is not a string.
                return this.GetByte($"+{projectPath}={ShowFileCategory}");
            }

            if (!string.IsNullOrWhiteSpace(UrlPath)) {
                var webClient = new WebClient();

                var reqUri = $"{UrlPath}";

                // The part after the last dot becomes the image subtype, so "x/pic.png" gives
                // "image/png". With no dot, LastIndexOf gives -1, the Substring starts at 0, and
                // the whole URL is used.
                webClient.Headers[HttpRequestHeader.ContentType] = "image/" + reqUri.Substring(reqUri.LastIndexOf(".") + 1);

                if (cookie != null) {
                    webClient.Headers[HttpRequestHeader.Cookie] = cookie;
                }
                try {
                    var webResponse = await webClient.GetWebResponseAsync(reqUri);

                    using (var ms = new System.IO.MemoryStream()) {

                        var buffer = new byte[1024];

                        int bytesRead;

                        // Copies the response in 1024-byte chunks until Read returns 0, which
                        // signals the end of the stream.
                        while ((bytesRead = webResponse.GetResponseStream().Read(buffer, 0, 1024)) > 0) {
                            ms.Write(buffer, 0, bytesRead);
                        }

                        return ms.ToArray();
                    }
                } catch {
                    return null;
                }
            } else {
                return null;
            }
        }
    }
}
