using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DuplicateFileDeleter.Models.DiskModels;

namespace DuplicateFileDeleter.Helper.DiskHelper
{
    /// <summary>
    /// Tells whether files about to be cleaned are held open by another program.
    /// </summary>
    public class FileLockMonitor
    {
        /// <summary>
        /// True while a check runs.
        /// </summary>
        public LockState TransitionState { get; } = new LockState();

        /// <summary>
        /// True when any of the files exists and cannot be opened for exclusive use.
        /// </summary>
        public Task<bool?> GetFileLockProcessTokenAsync(IEnumerable<DiskFileSystemItem> files)
        {
            var paths = files.Where(f => !f.IsDirectory).Select(f => f.FullPath).ToList();
            return Task.Run(() => (bool?)paths.Any(IsLocked));
        }

        private static bool IsLocked(string path)
        {
            if (!File.Exists(path))
            {
                return false;
            }
            try
            {
                using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    return false;
                }
            }
            catch (IOException)
            {
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        public class LockState
        {
            public bool BooleanValue { get; set; }
        }
    }
}
