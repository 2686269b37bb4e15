/*
 * Loads thumbnails for GroupThumb controls on one long-running background worker that all attached
 * controls share through static state. Init starts the worker once. The worker polls the static
 * PendingThumbs dictionary and, for each entry, marshals onto the control's dispatcher to choose
 * an image source by file extension. It assigns the result to both the PhotoModel and the control,
 * then drops the entry. ClearCache walks the same dictionary and clears the image references on
 * the UI thread, leaving the entries in place; the behaviour instances themselves only hook empty
 * Loaded/Unloaded handlers.
 */
using DuplicateFileDeleter.Controls;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Models.Scan;
using DuplicateFileDeleter.ViewModels;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using TS.MvvmLight.Interactivity;

namespace DuplicateFileDeleter.Behaviors
{
    /// <summary>
    /// Instances hold no state of their own; every attached control feeds the same static queue and
    /// worker.
    /// </summary>
    public class ItemThumbBehaviour : Behavior<GroupThumb>
    {
        /// <summary>
        /// Starts unsignalled. When the queue is non-empty the worker waits at most 1000 ms here,
        /// so no code has to Set it.
        /// </summary>
        private static readonly AutoResetEvent QueueSignal = new AutoResetEvent( initialState: false );
        /// <summary>
        /// Maps an int key to the model and the control that should show its thumbnail; the worker
        /// removes each entry after one attempt, and ClearCache only reads it.
        /// </summary>
        private static readonly ConcurrentDictionary<int, Tuple<PhotoModel, GroupThumb>> PendingThumbs = new ConcurrentDictionary<int, Tuple<PhotoModel, GroupThumb>>();
        private static bool _isInitialized = false;

        private static readonly List<string> ImageExtensions = new List<string>()
        { ".ico", ".bmp", ".jpg", ".jpeg", ".gif", ".png", ".tiff", ".tif", ".jiff", ".lif", ".jpe",
            ".ecw", ".eps", ".img", ".nitf", ".j2k", ".jp2", ".jpf", ".jpx", ".jpc", ".jpt", ".sid",".wdp", ".dds", "webp" };

        /// <summary>
        /// Built in the static initializer from application resources, so Application.Current must
        /// exist when the type is first touched; `as` gives null when a resource is not a
        /// DrawingImage.
        /// </summary>
        private static readonly Dictionary<ThumbKind, ImageSource?> DefaultThumbs = new Dictionary<ThumbKind, ImageSource?>
            {
                { ThumbKind.Photo, Application.Current.Resources["PhotoIMG"] as DrawingImage },
                { ThumbKind.Item, Application.Current.Resources["VideoIMG"] as DrawingImage }
            };

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void Init()
        {
            // Repeated calls return here, so they start no further workers.
            if (_isInitialized) return;
            _isInitialized = true;
            // LongRunning asks for a dedicated thread, since ProcessQueue never returns.
            Task.Factory.StartNew(ProcessQueue, TaskCreationOptions.LongRunning);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void ClearCache()
        {
            foreach (KeyValuePair<int, Tuple<PhotoModel, GroupThumb>> dictData in PendingThumbs)
            {
                PhotoModel photo = dictData.Value.Item1;
                GroupThumb? image = dictData.Value.Item2;
                // Source is a dependency property owned by the control's thread, so the change
                // must run there; Invoke blocks ClearCache until each callback runs at Background
                // priority.
                image.Dispatcher.Invoke(delegate
                {
                    try
                    {
                        image.Source = null;
                        photo.ImageSource = null;
                        // Forcing a collection right after dropping both references lets the
                        // released images be reclaimed now rather than at the next ordinary
                        // collection.
                        GC.Collect();
                    }
                    catch (Exception e)
                    {
                        e.Log(nameof(ItemThumbBehaviour) + nameof(ClearCache));
                    }
                }, System.Windows.Threading.DispatcherPriority.Background);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnAttached()
        {
            base.OnAttached();
            // The handlers are empty; they are subscribed here and removed in OnDetaching so the
            // two stay balanced.
            AssociatedObject.Unloaded += OnUnloaded;
            AssociatedObject.Loaded += OnLoaded;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnDetaching()
        {
            base.OnDetaching();
            // remove all events
            AssociatedObject.Unloaded -= OnUnloaded;
            AssociatedObject.Loaded -= OnLoaded;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void OnUnloaded(object sender, RoutedEventArgs e)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void OnLoaded(object sender, RoutedEventArgs e)
        {
            // do nothing
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void ProcessQueue()
        {
            while (true)
            {
                // With an empty queue the loop sleeps 1000 ms; otherwise it waits up to 1000 ms on
                // QueueSignal before each pass.
                if (PendingThumbs.Count == 0) Task.Delay(1000).Wait();
                else QueueSignal.WaitOne(1000);

                // Enumerating a ConcurrentDictionary tolerates the TryRemove inside the loop and
                // additions from other threads; an entry added mid-pass may or may not be seen in
                // that pass.
                foreach (KeyValuePair<int, Tuple<PhotoModel, GroupThumb>> dictData in PendingThumbs)
                {
                    PhotoModel photo = dictData.Value.Item1;
                    GroupThumb image = dictData.Value.Item2;

                    // Invoke is synchronous, so the worker handles one entry at a time and waits
                    // while the UI thread decodes it.
                    image.Dispatcher.Invoke(delegate
                    {
                        try
                        {
                            // A string switch is ordinal and case-sensitive, so an Extension of
                            // ".JPG" takes the default branch.
                            switch (photo.Extension)
                            {
                                case ".ico":
                                case ".gif":
                                    // The first decoded frame is shown only until the lines below
                                    // replace it, so the final Source is the 512-wide thumbnail.
                                    BitmapFrame[] frames = Giphy_Loader.LoadFrames(photo.GetThumbnail(512));
                                    if (frames?.Length > 0)
                                    {
                                        image.Source = frames[0];
                                    }
                                    photo.ImageSource = photo.GetThumbnail(512);
                                    image.Source = photo.ImageSource;
                                    break;
                                case ".bmp":
                                case ".jpg":
                                case ".jpeg":
                                case ".png":
                                case ".tiff":
                                case ".tif":
                                case ".jfif":
                                case ".lif":
                                case ".jpe":
                                case ".ecw":
                                case ".eps":
                                case ".img":
                                case ".nitf":
                                case ".j2k":
                                case ".jp2":
                                case ".jpf":
                                case ".jpx":
                                case ".jpc":
                                case ".jpt":
                                case ".sid":
                                case ".wdp":
                                case ".dds":
                                case ".webp":
                                    photo.ImageSource = photo.GetThumbnail(512);
                                    image.Source = photo.ImageSource;
                                    break;
                                default:
                                    // Every other extension gets a 32-sized image: a document
                                    // thumbnail for the Document category, otherwise a bitmap
                                    // frame built from the path.
                                    photo.FilePath2Thumb();
                                    photo.ImageSource = (photo.Category == FileCategory.Document) ? DocumentTumnail.GetThumb(photo.FilePath,32) : photo.FilePath.ToBitmapFrame(32);
                                    image.Source = photo.ImageSource;
                                    break;
                            }
                        }
                        catch (Exception e)
                        {

                            // Failures are logged only for a control that is loaded and visible;
                            // for others the exception is dropped silently.
                            if (image.IsLoaded && image.IsVisible)
                            {
                                e.Log($"{e.Message},{nameof(ItemThumbBehaviour)},{nameof(Init)},file:{photo.CompletePath}");
                            }
                        }
                        // This runs after the try/catch, so an entry leaves the queue after one
                        // attempt whether it succeeded or threw; nothing retries it.
                        PendingThumbs.TryRemove(dictData.Key, out Tuple<PhotoModel, GroupThumb> tuple);

                    }, System.Windows.Threading.DispatcherPriority.Background);
                }
            }
        }
    }
}
