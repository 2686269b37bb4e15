using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DuplicateFileDeleter.Models.DiskModels;

namespace DuplicateFileDeleter.Helper.DiskHelper
{
    /// <summary>
    /// Works out the folder sizes of the disk scan's pool, one scanned place per worker, in no set
    /// order.
    /// </summary>
    public class DiskFileSystemPoolUnSequenceManager
    {
        private readonly ConcurrentDictionary<DiskFileSystemPoolConstRuleParameter, List<DiskFileSystemItem>> _pool;

        public DiskFileSystemPoolUnSequenceManager(ConcurrentDictionary<DiskFileSystemPoolConstRuleParameter, List<DiskFileSystemItem>> pool)
        {
            _pool = pool;
        }

        /// <summary>
        /// Sets size and file count of every folder in the pool from the files below it.
        /// </summary>
        public void FastCountFile()
        {
            Parallel.ForEach(_pool.Values, items =>
            {
                foreach (var item in items.Where(i => i.IsDirectory))
                {
                    item.SetTotalSize();
                }
            });
        }
    }
}
