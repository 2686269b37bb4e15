/*
 * Shows a GroupThumb control's Grid_All overlay when the mouse enters and collapses it when the
 * mouse leaves, and supplies a static helper that turns an index entry into an ImageSource.
 * Mouse-enter work runs on a new thread that passes a static gate shared by every instance, then
 * hands the visibility change back to the control's dispatcher. Mouse-leave runs directly on the
 * UI thread. All static state is built once in the static constructor, which reads application
 * resources.
 */
namespace DuplicateFileDeleter.Behaviors
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using Controls;
    using TS.MvvmLight.Interactivity;
    using ViewModels;

    /// <summary>
    ///     分组缩略图 Behavior
    /// </summary>
    public class GroupThumbBehaviour : Behavior<GroupThumb>
    {
        #region Fields

        /// <summary>
        /// Starts signalled, so the first mouse-enter thread passes WaitOne at once; each dispatcher
        /// callback sets it again, so overlays are shown one at a time.
        /// </summary>
        private static readonly AutoResetEvent _showGate;
        /// <summary>
        /// Keyed by a control's GetHashCode, the same key OnDetaching removes; ClearCache empties
        /// it for all controls at once.
        /// </summary>
        private static readonly ConcurrentDictionary<int, Tuple<PhotoGroupModel, GroupThumb>> _thumbCache;
        /// <summary>
        /// When true, a mouse-enter thread for a PNG thumb sleeps ten seconds before waiting on the
        /// gate.
        /// </summary>
        private static bool _isBusy;
        private static readonly List<string> _imageExtensions;
        /// <summary>
        /// Fallback icons by entry type; GetFileThumb indexes this directly, so a type with no
        /// entry throws KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<IndexTypes.DataType, ImageSource> _defaultIcons;

        #endregion Fields

        #region Constructors

        /// <summary>
        ///     Initializes static members of the <see cref="GroupThumbBehaviour" /> class.
        /// </summary>
        static GroupThumbBehaviour()
        {
            _showGate = new AutoResetEvent(true);
            // The as casts give null for a resource that is not a DrawingImage, and reading
            // Application.Current.Resources needs a running Application, so the first use of this
            // class must come after startup.
            _defaultIcons = new Dictionary<IndexTypes.DataType, ImageSource>
            {
                {
                    IndexTypes.DataType.Folder,
                    Application.Current.Resources["Folder"] as DrawingImage
                },
                {
                    IndexTypes.DataType.Item,
                    Application.Current.Resources["ImageFile_16x"] as DrawingImage
                }
            };
            _thumbCache =
                new ConcurrentDictionary
                    <int, Tuple<PhotoGroupModel, GroupThumb>>();
            _isBusy = false;
            _imageExtensions = new List<string>
            {
                @"3fr",
                @".ar"
                ,@".arw"
                ,@".bay"
                ,@".bmp"
                ,@"cap"
                ,@"cine"
                ,@"cr2"
                ,@"cr3"
                ,@"crw"
                ,@"crx"
                ,@"dcr"
                ,@"dcs"
                ,@"dgc"
                ,@"dmy"
                ,@"dng"
                ,@"djvu"
                ,@"erf"
                ,@"fff"
                ,@"gif"
                ,@"heic"
                ,@"heif"
                ,@"hif"
                ,@".ico"
                ,@"ico"
            };
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        ///     初始化
        /// </summary>
        public static void Init()
        {
        }

        /// <summary>
        /// Calling any static member, this one or the empty Init, forces the static constructor to
        /// run first if it has not yet run.
        /// </summary>
        public static void ClearCache()
        {
            _thumbCache.Clear();
        }

        /// <summary>
        ///     当被附加的时候
        /// </summary>
        protected override void OnAttached()
        {
            // The handlers are instance methods, so each attached control gets its own pair, which
            // OnDetaching removes again.
            AssociatedObject.MouseEnter += AssociatedObjectOnMouseEnter;
            AssociatedObject.MouseLeave += AssociatedObjectOnMouseLeave;
        }

        /// <summary>
        ///     分离时
        /// </summary>
        protected override void OnDetaching()
        {
            base.OnDetaching();
            // Uses the same hash-code key as the cache entries; TryRemove just returns false when
            // no entry exists.
            _thumbCache.TryRemove(
                AssociatedObject.GetHashCode(), out var _);
            AssociatedObject.MouseEnter -= AssociatedObjectOnMouseEnter;
            AssociatedObject.MouseLeave -= AssociatedObjectOnMouseLeave;
        }

        private void AssociatedObjectOnMouseEnter(object sender, RoutedEventArgs e)
        {
            // Runs on a fresh thread because WaitOne and the optional ten-second sleep would
            // otherwise freeze the UI thread. The behaviour's AssociatedObject may only be read on
            // the UI thread, so the control is taken here.
            var thumb = AssociatedObject;
            new Thread(() =>
            {
                if (_isBusy && thumb.IsPng)
                {
                    try
                    {
                        Thread.Sleep(10000);
                    }
                    catch (Exception exception)
                    {
                    }
                }
                _showGate.WaitOne();
                // InvokeAsync queues the work on the control's UI thread; this thread does not
                // wait for it and ends after queuing.
                thumb.Dispatcher.InvokeAsync(() =>
                {
                    thumb.Grid_All.Visibility = Visibility.Visible;
                    _showGate.Set();
                });
            }).Start();
        }

        private void AssociatedObjectOnMouseLeave(object sender, RoutedEventArgs e)
        {
            // Runs on the UI thread, so it sets the visibility directly without dispatching.
            AssociatedObject.Grid_All.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        ///     获取 图片缩略图
        /// </summary>
        public static ImageSource GetFileThumb(Models.Base.IIndex file, int decodePixelWidth)
        {
            // The extension keeps its leading dot; a path with no extension gives an empty string
            // and takes the first branch, while a null path gives null and falls to default.
            switch (Path.GetExtension(file.Path)?.ToLower())
            {
                case @"":
                case @".txt":
                case @".boc":
                case @".xlsx":
                    // These types are not decoded; the entry's own Thumb is used, falling back to
                    // the type icon when it is null or reading it throws.
                    try
                    {
                        var thumb = file.Thumb;
                        if (thumb != null)
                        {
                            return (ImageSource) thumb;
                        }
                    }
                    catch (Exception exception)
                    {
                    }
                    return _defaultIcons[file.Base2DataType];
                default:
                    try
                    {
                        // Setting only DecodePixelWidth keeps the aspect ratio, so a 4000x3000
                        // image at width 200 decodes to 200x150.
                        var bitmap = new BitmapImage();
                        bitmap.BeginInit();
                        bitmap.DecodePixelWidth = decodePixelWidth;
                        // OnLoad reads the whole image during EndInit, so a load failure is thrown
                        // inside this try and the file is not kept open afterwards.
                        bitmap.CacheOption = BitmapCacheOption.OnLoad;
                        bitmap.UriSource = new Uri(file.Path);
                        bitmap.EndInit();
                        if (bitmap.CanFreeze)
                        {
                            // A frozen image can be used from a thread other than the one that
                            // created it.
                            bitmap.Freeze();
                        }
                        return bitmap;
                    }
                    catch (Exception exception)
                    {
                    }
                    // Reached when the path is not an absolute Uri or the file cannot be decoded;
                    // same fallback as the branch above.
                    try
                    {
                        var thumb = file.Thumb;
                        if (thumb != null)
                        {
                            return (ImageSource) thumb;
                        }
                    }
                    catch (Exception e)
                    {
                    }
                    return _defaultIcons[file.Base2DataType];
            }
        }

        #endregion Methods
    }
}
