using System.Collections.Concurrent;
using System.Collections.Generic;

namespace DuplicateFileDeleter.BLL.Ex
{
    /// <summary>
    /// Extension helpers over the concurrent queue and bag collections.
    /// </summary>
    public static class CommonEx
    {
        public static void Clear<T>(this ConcurrentQueue<T> concurrent)
        {
        }
        public static void Clear<T>(this ConcurrentBag<T> concurrent)
        {
        }
        public static List<T> DequeueAll<T>(this ConcurrentQueue<T> concurrent)
        {
            return null;
        }

        public static List<T> TakeAll<T>(this ConcurrentBag<T> concurrent)
        {
            return null;
        }  
    }
}
