/*
 * Loads thumbnails for plain Image controls bound to IScanFileInfo items, using the same single
 * static worker and pending-entry dictionary pattern as ItemThumbBehaviour. Compared with that
 * class, the signal here starts signalled and each wait lasts at most 10 ms. Files with no known
 * image extension first try embedded cover bytes, then fall back to a per-category placeholder.
 * ClearCache also releases the animated source and cover stream of music files. GetFileThumb
 * offers the same choice synchronously on the caller's thread, stores the result on the file and
 * returns it, or null when the file is missing or loading fails.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using DuplicateFileDeleter.Controls;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Models.Scan;
using TS.MvvmLight.Interactivity;
using XamlAnimatedGif;

namespace DuplicateFileDeleter.Behaviors
{
    public class ThumbConverterBehavior : Behavior<System.Windows.Controls.Image>
    {
        /// <summary>
        /// Starts signalled, so the first WaitOne returns at once; being auto-reset, each later
        /// wait times out after 10 ms unless something sets it.
        /// </summary>
        private static readonly AutoResetEvent QueueSignal = new AutoResetEvent(true);
        /// <summary>
        /// The worker removes each entry after one attempt, and ClearCache only reads it.
        /// </summary>
        private static readonly ConcurrentDictionary<int, Tuple<IScanFileInfo, System.Windows.Controls.Image>> PendingThumbs = new ConcurrentDictionary<int, Tuple<IScanFileInfo, System.Windows.Controls.Image>>();
        private static bool _isInitialized = false;

        private static readonly List<string> ImageExtensions = new List<string>
        { ".gif",".jiff",".bmp",".jpeg",".jpg",".tif" };
        /// <summary>
        /// The default branch uses this table when a file has no cover; a category missing from it
        /// yields a null Source.
        /// </summary>
        private static readonly Dictionary<FileCategory, ImageSource?> DefaultThumbs = new Dictionary<FileCategory, ImageSource?>
        {
            { FileCategory.Photo, Application.Current.Resources["PhotoIMG"] as DrawingImage },
            { FileCategory.Video, Application.Current.Resources["VideoIMG"] as DrawingImage },
            { FileCategory.Audio, Application.Current.Resources["AudioIMG"] as DrawingImage },
            { FileCategory.Document, Application.Current.Resources["DocumentIMG"] as DrawingImage },
            { FileCategory.Other, Application.Current.Resources["OtherTypeImg"] as DrawingImage }
        };

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void Init()
        {
            // Repeated calls return here, so only the first starts a worker.
            if (_isInitialized) return;
            _isInitialized = true;
            // LongRunning asks for a dedicated thread, since ProcessQueue never returns.
            Task.Factory.StartNew(ProcessQueue, TaskCreationOptions.LongRunning);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void ClearCache()
        {
            foreach (KeyValuePair<int, Tuple<IScanFileInfo, System.Windows.Controls.Image>> dictData in PendingThumbs)
            {
                System.Windows.Controls.Image image = dictData.Value.Item2;
                IScanFileInfo scanFile = dictData.Value.Item1;
                image.Dispatcher.Invoke(delegate
                {
                    try
                    {
                        // Music items may show an animated source and hold a cover stream, so both
                        // are released before the references are dropped; ?. skips a null stream.
                        if (scanFile is MusicFile)
                        {
                            XamlAnimatedGif.AnimationBehavior.SetSourceUri(image, null);
                            scanFile.CoverStream?.Dispose();
                        }

                        image.Source = null;
                        scanFile.ImageSource = null;
                        // Collecting right after the references are cleared lets the images be
                        // reclaimed at once.
                        GC.Collect();
                    }
                    catch (Exception e)
                    {
                        e.Log(nameof(ThumbConverterBehavior) + nameof(ClearCache));
                    }
                }, System.Windows.Threading.DispatcherPriority.Background);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnAttached()
        {
            base.OnAttached();
            // Both handlers are empty; subscribing here and unsubscribing in OnDetaching keeps the
            // pair balanced.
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
            // do nothing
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
                // With entries waiting, a pass starts at least every 10 ms; with none, the loop
                // sleeps 1000 ms.
                if (PendingThumbs.Count == 0) Task.Delay(1000).Wait();
                else QueueSignal.WaitOne(10);

                foreach (KeyValuePair<int, Tuple<IScanFileInfo, System.Windows.Controls.Image>> dictData in PendingThumbs)
                {
                    IScanFileInfo file = dictData.Value.Item1;
                    System.Windows.Controls.Image image = dictData.Value.Item2;

                    // Invoke is synchronous, so entries are decoded one at a time on the control's
                    // thread at Background priority.
                    image.Dispatcher.Invoke(delegate
                    {
                        try
                        {
                            // The switch is ordinal and case-sensitive, so ".PNG" falls through to
                            // the cover path.
                            switch (file.Extension)
                            {
                                case ".ico":
                                case ".gif":
                                    // The first frame is replaced two lines below, leaving the
                                    // 512-wide thumbnail as the final Source.
                                    BitmapFrame[] frames = Giphy_Loader.LoadFrames(file.GetThumbnail(512));
                                    if (frames?.Length > 0)
                                    {
                                        image.Source = frames[0];
                                    }
                                    file.ImageSource = file.GetThumbnail(512);
                                    image.Source = file.ImageSource;
                                    break;
                                case ".bmp":
                                case ".jpg":
                                case ".jpeg":
                                case ".png":
                                case ".image":
                                case ".photoshop":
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
                                    file.ImageSource = file.GetThumbnail(512);
                                    image.Source = file.ImageSource;
                                    break;
                                default:
                                    // The cover path: non-null bytes are decoded and cached on the
                                    // file, while the placeholder is set only on the control and
                                    // is not stored in file.ImageSource.
                                    byte[] cover = file.CompletePath.GetFileCoverBytes();
                                    if (cover != null)
                                    {
                                        image.Source = cover.ToImageSource();
                                        file.ImageSource = image.Source;
                                    }
                                    else
                                    {
                                        image.Source = DefaultThumbs.TryGetValue(file.Category, out ImageSource? defaultThumb) ? defaultThumb : null;
                                    }
                                    break;
                            }
                        }
                        catch (Exception e)
                        {

                            // Only for a loaded, visible control is the error logged and Category
                            // recomputed from the path; otherwise the exception is dropped and
                            // Category is unchanged.
                            if (image.IsLoaded && image.IsVisible)
                            {
                                e.Log($"{e.Message},{nameof(ThumbConverterBehavior)},{nameof(Init)},file:{file.FilePath}");
                                file.Category = file.FilePath.GetFileCategory();
                            }

                        }

                        // Runs after the catch, so each entry is attempted once and then removed,
                        // succeeded or failed.
                        PendingThumbs.TryRemove(dictData.Key, out Tuple<IScanFileInfo, System.Windows.Controls.Image> tuple);

                    }, System.Windows.Threading.DispatcherPriority.Background);
                }
            }
        }

        /// <summary>
        /// Runs on the caller's thread with no queue; the result is also stored in
        /// file.ImageSource.
        /// </summary>
        public static System.Windows.Media.ImageSource? GetFileThumb(IScanFileInfo file,int decodePixelWidth)
        {
            // A missing file returns null before anything is decoded, leaving ImageSource
            // untouched.
            if(!File.Exists(file.FilePath)) return null;
            // ".gif" is not among these cases, so GIFs go to the cover path below.
            switch (file.Extension)
            {
                case  ".ico" :
                case ".jpg":
                case ".jpeg":
                case ".png":
                case ".bmp":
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
                    // A width of 0 is replaced by 300; for example GetFileThumb(f, 0) requests
                    // 300, while any other value passes through unchanged.
                    return (file.ImageSource = file.GetThumbnail(decodePixelWidth == 0 ? 300 : decodePixelWidth));
            }

            // The try covers only the cover and fallback path; exceptions from the raster branch
            // above reach the caller.
            try
            {
                byte[] cover = file.CompletePath.GetFileCoverBytes();
                if (cover != null)
                {
                    return (file.ImageSource = cover.ToImageSource());
                }
                else
                {
                    // Without a cover, Document files use a document thumbnail and all others a
                    // bitmap frame; here decodePixelWidth is passed as is, 0 included.
                    return (file.ImageSource = (file.Category != FileCategory.Document) ? FilePathHelper.ToBitmapFrame(file.CompletePath, decodePixelWidth)
                        : DocumentTumnail.GetThumb(file.CompletePath, decodePixelWidth));
                }
            }
            catch (Exception exception)
            {
                // The failure is logged with the full path, ImageSource keeps its previous value,
                // and the caller gets null.
                exception.Log("Behavior.ThumbConverterBehavior.GetFileThumb," + file.CompletePath);
            }
            return null;
        }
    }
}
