/*
 * Extension methods that empty a ConcurrentQueue or ConcurrentBag by taking items until a try-take
 * fails, either discarding them or gathering them into a List.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace DuplicateFileDeleter.BLL.Ex
{
    public static class CommonEx
    {
        public static void Clear<T>(this ConcurrentQueue<T> concurrent)
        {
            while (concurrent.TryDequeue(out _)) { }
        }
        public static void Clear<T>(this ConcurrentBag<T> concurrent)
        {
            while (concurrent.TryTake(out _)) { }
        }
        /// <summary>
        /// Items come out in queue order; the bag version below gives no fixed order.
        /// </summary>
        public static List<T> DequeueAll<T>(this ConcurrentQueue<T> concurrent)
        {
            List<T> items = new List<T>();
            while (concurrent.TryDequeue(out T item)) items.Add(item);
            return items;
        }

        public static List<T> TakeAll<T>(this ConcurrentBag<T> concurrent)
        {
            List<T> items = new List<T>();
            while (concurrent.TryTake(out T item)) items.Add(item);
            return items;
        }  
    }
}
