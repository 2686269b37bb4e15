using System;
using System.Threading;
using System.Threading.Tasks;
using DuplicateFileDeleter.Models.DiskModels;

namespace DuplicateFileDeleter.Helper.DiskHelper
{
    /// <summary>
    /// Small conversions the disk page uses.
    /// </summary>
    public static class DiskExtensions
    {
        /// <summary>The number in the text; -1 when it holds none.</summary>
        public static int ToInt32(this string text) => int.TryParse(text, out var value) ? value : -1;

        /// <summary>The value as a long; 0 when it is none.</summary>
        public static long ToLong(this object value)
        {
            try
            {
                return Convert.ToInt64(value);
            }
            catch (Exception)
            {
                return 0L;
            }
        }

        public static ulong ToUlong(this int value) => (ulong)Math.Max(0, value);

        public static bool IsNotNullOrEmpty(this string text) => !string.IsNullOrEmpty(text);

        public static bool IsNotTrue(this bool? value) => value != true;

        /// <summary>True for a folder that holds something.</summary>
        public static bool IsNotNoZeroDirectory(this DiskFileSystemItem item) => item.IsDirectory && item.Children != null && item.Children.Count > 0;

        /// <summary>A task that ends when the token is cancelled.</summary>
        public static Task BToTask(this CancellationToken token)
        {
            var source = new TaskCompletionSource<bool>();
            token.Register(() => source.TrySetResult(true));
            return source.Task;
        }

        /// <summary>A task that ends when the task ends, whatever its outcome.</summary>
        public static Task BToTask(this Task task) => task.ContinueWith(t => { }, TaskScheduler.Default);
    }
}
