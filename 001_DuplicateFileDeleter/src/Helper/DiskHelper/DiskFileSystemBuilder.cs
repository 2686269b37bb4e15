/*
 * Keeps an in-memory tree of disk folders and files, plus a flat list of file items and a
 * case-insensitive set of their paths for quick counts, totals and duplicate checks.
 * AddOrUpdateDirectory scans a folder from disk with an explicit stack and first drops any earlier
 * scan of that same folder from under the root. AddFile and AddItem insert single files by
 * splitting their path into folder nodes. GetLiveHierarchy then fills in each folder's total size
 * and file count on several threads and sorts the tree. The list and the set share one lock
 * object, and GetInstance hands out one shared builder.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DuplicateFileDeleter.Models.DiskModels;
using System.IO;
using System.Threading;

namespace DuplicateFileDeleter.Helper.DiskHelper
{
    public class DiskFileSystemBuilder : IDisposable
    {
        /// <summary>
        /// Lets Dispose run its body at most once.
        /// </summary>
        private bool _disposeCalled;
        /// <summary>
        /// Top node of the tree. It is created lazily by AddFileToHierarchy or
        /// AddOrUpdateDirectory, and set back to null by Clear and Dispose.
        /// </summary>
        private DiskFileSystemItem _root;
        /// <summary>
        /// Stored by Clear, and used as the root's FullPath the next time AddOrUpdateDirectory has
        /// to create the root.
        /// </summary>
        private string _rootPath;
        /// <summary>
        /// Flat list of file items, kept next to the tree. GetNum, GetSize and GetFiles read it.
        /// </summary>
        private readonly List<DiskFileSystemItem> _filesList;
        /// <summary>
        /// Paths of the listed files. It uses OrdinalIgnoreCase, so "C:\A.txt" and "c:\a.txt" count
        /// as the same file in AddFile's duplicate check.
        /// </summary>
        private readonly HashSet<string> _filesSet;
        /// <summary>
        /// Guards both _filesList and _filesSet.
        /// </summary>
        private readonly object _fileListLock;
        /// <summary>
        /// Minimum size for AddFile. A file whose size equals the threshold is still accepted,
        /// because only a strictly smaller size is rejected.
        /// </summary>
        private long _sizeThreshold;
        private static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Created on the first GetInstance call and reused on every later call.
        /// </summary>
        private static DiskFileSystemBuilder _instance;

        /// <summary>
        /// The one builder the disk pages share.
        /// </summary>
        public static DiskFileSystemBuilder GetInstance()
        {
            return _instance ?? (_instance = new DiskFileSystemBuilder());
        }

        /// <summary>
        /// The tree built so far: one child per folder added.
        /// </summary>
        public DiskFileSystemItem Root => GetHierarchy();

        /// <summary>
        /// Folders the user checked by hand on the disk page.
        /// </summary>
        public List<DiskFileSystemItem> ManualChooseDir { get; } = new List<DiskFileSystemItem>();

        /// <summary>
        /// Cancels a running AddOrUpdateDirectory.
        /// </summary>
        public CancellationToken CancellationToken { get; set; }

        /// <summary>
        /// Size threshold in bytes for duplicate detection
        /// </summary>
        public long SizeThreshold 
        { 
            get { return _sizeThreshold; } 
            set { _sizeThreshold = value; } 
        }

        public DiskFileSystemBuilder()
        {
            _filesList = new List<DiskFileSystemItem>();
            _filesSet = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            _fileListLock = new object();
            // With a threshold of 0, no ulong size is ever below it, so AddFile lets every size
            // through.
            _sizeThreshold = 0;
        }

        #region File
        /// <summary>
        /// Normalize path for consistent comparison and storage
        /// </summary>
        private string NormalizePath(string path)
        {
            // Returns null for null or empty input.
            if (string.IsNullOrEmpty(path))
                return null;
            
            try
            {
                // Resolves relative paths against the current directory. For example, "docs/a.txt"
                // with current directory C:\work becomes "C:\work\docs\a.txt". If the call throws,
                // the raw string is kept instead.
                return Path.GetFullPath(path);
            }
            catch
            {
                return path;
            }
        }

        /// <summary>
        /// Resets the flat index and drops the tree. newRootPath is remembered for the next root
        /// that AddOrUpdateDirectory creates. ManualChooseDir and SizeThreshold are left as they
        /// are.
        /// </summary>
        public void Clear(string newRootPath = null)
        {
            lock (_fileListLock)
            {
                _filesList.Clear();
                _filesSet.Clear();
                _root = null;
                _rootPath = newRootPath;
            }
        }

        /// <summary>
        /// Walks the tree depth-first with an explicit stack and adds every file leaf to both the
        /// list and the set. Directories only pass their children on. It takes no lock of its own.
        /// </summary>
        private void CollectExistingFiles(DiskFileSystemItem root)
        {
            var stack = new Stack<DiskFileSystemItem>();
            stack.Push(root);
            while (stack.Count > 0)
            {
                var item = stack.Pop();
                if (!item.IsDirectory)
                {
                    _filesList.Add(item);
                    _filesSet.Add(item.FullPath); // Already normalized
                    continue;
                }
                if (item.Children != null)
                {
                    for (int i = 0; i < item.Children.Count; i++)
                    {
                        stack.Push(item.Children[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Public API to add a file. Returns true if added, false if below threshold or exists.
        /// </summary>
        public bool AddFile(string filePath, ulong size, DateTime? lastModifiedTime = null)
        {
            // Normalizing happens outside the lock, so the same file written with different forms
            // or casing maps to one key.
            var normalizedPath = NormalizePath(filePath);

            // Check size threshold before acquiring lock
            if (size < (ulong)_sizeThreshold)
                return false;

            // Checking and adding under a single lock keeps two concurrent callers with the same
            // path from both adding it.
            lock (_fileListLock)
            {
                // A null path skips the duplicate check.
                if (normalizedPath != null && _filesSet.Contains(normalizedPath))
                    return false;

                return AddFileInternal(normalizedPath, size, lastModifiedTime);
            }
        }

        /// <summary>
        /// Callers hold _fileListLock. The item is added to the list, the set and the tree in the
        /// same step.
        /// </summary>
        private bool AddFileInternal(string normalizedPath, ulong size, DateTime? lastModifiedTime)
        {
            // A missing timestamp defaults to the current local time.
            var modifiedTime = lastModifiedTime ?? DateTime.Now;
            var fileItem = new DiskFileSystemItem
            {
                Name = Path.GetFileName(normalizedPath),
                FullPath = normalizedPath,
                IsDirectory = false,
                Size = size,
                TotalFileCount = 1,
                LastModifiedTime = modifiedTime
            };

            _filesList.Add(fileItem);
            _filesSet.Add(normalizedPath);
            AddFileToHierarchy(fileItem);
            return true;
        }

        /// <summary>
        /// Splits the path on both separator kinds and walks down from the root, creating any
        /// missing folder nodes. For example, "C:\data\a.txt" gives the parts "C:", "data" and
        /// "a.txt". The loop visits "C:" (FullPath "C:\") and "data" (FullPath "C:\data\"), and the
        /// file is then attached under "data". Empty parts, such as those from doubled separators,
        /// are skipped.
        /// </summary>
        private void AddFileToHierarchy(DiskFileSystemItem fileItem)
        {
            // A root created here has a null path and does not take _rootPath.
            if (_root == null)
            {
                _root = new DiskFileSystemItem
                {
                    FullPath = null,
                    IsDirectory = true,
                    Children = new List<DiskFileSystemItem>()
                };
            }

            var parts = fileItem.FullPath.Split('\\', '/');
            var currentNode = _root;
            for (int i = 0; i < parts.Length - 1; i++)
            {
                if (string.IsNullOrEmpty(parts[i]))
                    continue;
                // Folders are matched by Name with ordinal ==, so this match is case-sensitive,
                // unlike _filesSet. The search is linear over the children.
                var next = currentNode.Children?.FirstOrDefault(c => c.IsDirectory && c.Name == parts[i]);
                if (next == null)
                {
                    // Normalize the directory path building
                    string dirPath;
                    // A first-level segment gets no prefix, so the drive part becomes something
                    // like "C:\".
                    if (currentNode == _root)
                    {
                        dirPath = parts[i] + "\\";
                    }
                    else
                    {
                        dirPath = currentNode.FullPath + parts[i] + "\\";
                    }
                    next = new DiskFileSystemItem
                    {
                        Name = parts[i],
                        FullPath = dirPath,
                        IsDirectory = true,
                        Children = new List<DiskFileSystemItem>(),
                        Parent = currentNode
                    };
                    if (currentNode.Children == null)
                    {
                        currentNode.Children = new List<DiskFileSystemItem>();
                    }
                    currentNode.Children.Add(next);
                }
                currentNode = next;
            }
            if (currentNode != null)
            {
                if (currentNode.Children == null)
                    currentNode.Children = new List<DiskFileSystemItem>();
                currentNode.Children.Add(fileItem);
                fileItem.Parent = currentNode;
            }
        }

        /// <summary>
        /// Remove a file item from the hierarchy
        /// </summary>
        public bool RemoveItem(string path)
        {
            // Scans a copy of the list, so removing inside the loop is allowed. The path is
            // compared with ordinal == and is not normalized, so it must match the stored FullPath
            // exactly, including case. Only the first match is removed.
            lock (_fileListLock)
            {
                foreach (var item in _filesList.ToList())
                {
                    if (item.FullPath == path)
                    {
                        var deleteResult = _filesSet.Remove(item.FullPath);
                        DeleteFromHierarchy(item);
                        // Returns true if the item left either the list or the set.
                        return _filesList.Remove(item) || deleteResult;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Add or update a disk directory and its whole sub-folders/files recursively.
        /// Folder renaming recognized here.
        /// </summary>
        public bool AddOrUpdateDirectory(string dirPath)
        {
            var dirInfo = new DirectoryInfo(dirPath);
            if (_root == null)
            {
                // The root holds every folder added as one child each, so it has no path of its
                // own.
                _root = new DiskFileSystemItem()
                {
                    FullPath = _rootPath,
                    IsDirectory = true,
                    Children = new List<DiskFileSystemItem>(),
                };
            }

            // A folder added before is read afresh: what its earlier scan found leaves the tree
            // and the flat index first.
            var earlier = _root.Children?.FirstOrDefault(c => string.Equals(c.FullPath, dirInfo.FullName, StringComparison.OrdinalIgnoreCase));
            if (earlier != null)
            {
                // Collects the earlier scan's file items into a set, so RemoveAll below does one
                // set lookup per list entry.
                var earlierItems = new HashSet<DiskFileSystemItem>(earlier.GetFilesFromLoopFolder());
                lock (_fileListLock)
                {
                    _filesList.RemoveAll(earlierItems.Contains);
                    _filesSet.ExceptWith(earlierItems.Select(item => item.FullPath));
                }
                // The old folder node leaves the root before the new scan attaches a fresh one.
                _root.Children.Remove(earlier);
            }

            // This only logs. A root folder longer than 256 characters is still pushed, but the
            // length check in the loop then skips it, so nothing is added and the method returns
            // false.
            if (dirInfo.FullName.Length > 256)
            {
                _logger.Warn($"too long path ({dirInfo.FullName.Length} characters):{dirInfo.FullName}");
            }

            bool addRes = true;
            // Each stack entry pairs a disk entry with the node it attaches to. Subfolders are
            // pushed before files, so a folder's files are popped first, and Children does not
            // follow disk order.
            var stack = new Stack<Tuple<FileSystemInfo, DiskFileSystemItem>>();
            stack.Push(Tuple.Create<FileSystemInfo, DiskFileSystemItem>(dirInfo, _root));
            while (stack.Count > 0)
            {
                var popItem = stack.Pop();
                var entryInfo = popItem.Item1;
                var parentItem = popItem.Item2;
                // Checked once per popped entry. On cancellation, Clear is called on the popped
                // entry's parent and the loop stops. Entries still on the stack are dropped, files
                // already added stay in the list, and addRes is not changed.
                if (CancellationToken.IsCancellationRequested)
                {
                    parentItem.Clear();
                    _logger.Warn(">>>CANCELLED<<<:");
                    break;
                }
                if (entryInfo is FileInfo fileInfo)
                {
                    string fullPath = null;
                    // If reading FullName fails, fullPath stays null and the item is still created
                    // with that null path.
                    try
                    {
                        fullPath = fileInfo.FullName;
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex);
                        _logger.Warn($"too long path please shorten location or file name to proceed: " +
                            $"{fileInfo.FullName}({fileInfo.FullName.Length} characters)");
                    }
                    // Reloads the file's attributes so that Length and LastWriteTime reflect the
                    // disk now rather than data cached during enumeration.
                    fileInfo.Refresh();
                    var fileItem = new DiskFileSystemItem()
                    {
                        Name = fileInfo.Name,
                        FullPath = fullPath,
                        IsDirectory = false,
                        Parent = parentItem,
                        Size = (ulong)fileInfo.Length,
                        TotalFileCount = 1,
                        LastModifiedTime = fileInfo.LastWriteTime
                    };
                    if (_fileListLock != null)
                    {
                        // The lock is taken once per file, so GetNum called during a scan sees a
                        // growing count.
                        lock (_fileListLock)
                        {
                            _filesList.Add(fileItem);
                            _filesSet.Add(fullPath);
                        }
                    }
                    if (parentItem.Children == null)
                    {
                        parentItem.Children = new List<DiskFileSystemItem>();
                    }
                    parentItem.Children.Add(fileItem);
                }
                else if (entryInfo is DirectoryInfo directoryInfo)
                {
                    DirectoryInfo[] subDirs;
                    FileInfo[] subFiles;
                    try
                    {
                        // Reparse points such as junctions are logged and not descended, which keeps
                        // a link from looping back into a folder already scanned.
                        if (!File.GetAttributes(directoryInfo.FullName).HasFlag(FileAttributes.ReparsePoint))
                        {
                            subDirs = directoryInfo.GetDirectories();
                            subFiles = directoryInfo.GetFiles();
                        }
                        else
                        {
                            _logger.Error($"Reparse error scanning directory {directoryInfo.FullName}:");
                            continue;
                        }
                    }
                    catch (Exception ex)
                    {
                        // An unreadable folder, for example one where access is denied, is logged
                        // and skipped with its whole subtree, and the method returns false.
                        _logger.Error(ex);
                        addRes = false;
                            continue;
                    }
                    var fullPath = directoryInfo.FullName;
                    // Folders longer than 256 characters are skipped with their contents, and the
                    // scan's result becomes false.
                    if (fullPath.Length > 256)
                    {
                        _logger.Warn($"too long path({fullPath.Length} characters): {fullPath}");
                        addRes = false;
                            continue;
                    }
                    // Only nodes below the first level get a trailing separator. The scanned
                    // folder itself keeps dirInfo.FullName exactly, which is the form the earlier
                    // lookup compares against. For example, scanning C:\data gives "C:\data" and a
                    // child "C:\data\sub\".
                    if (parentItem != _root && fullPath[fullPath.Length - 1] != Path.DirectorySeparatorChar)
                    {
                        fullPath += Path.DirectorySeparatorChar;
                    }
                    var dirItem = new DiskFileSystemItem()
                    {
                        Name = directoryInfo.Name,
                        FullPath = fullPath,
                        IsDirectory = true,
                        Parent = parentItem,
                        Children = new List<DiskFileSystemItem>(),
                    };
                    if (parentItem.Children == null)
                    {
                        parentItem.Children = new List<DiskFileSystemItem>();
                    }
                    parentItem.Children.Add(dirItem);
                    
                    for (int i = 0; i < subDirs.Length; i++)
                    {
                        stack.Push(Tuple.Create<FileSystemInfo, DiskFileSystemItem>(subDirs[i], dirItem));
                    }
                    for (int i = 0; i < subFiles.Length; i++)
                    {
                        stack.Push(Tuple.Create<FileSystemInfo, DiskFileSystemItem>(subFiles[i], dirItem));
                    }
                }
            }
            return addRes;
        }
       
        /// <summary>
        /// Sums the Size of every file leaf under node and counts those files. Directory nodes add
        /// nothing themselves. For example, files of 10 and 20 bytes plus a subfolder holding a
        /// 5-byte file give 35 bytes and 3 files. If node is a file, only that file is counted.
        /// </summary>
        private void Walk(DiskFileSystemItem node, ref long totalSize, ref int fileCount)
        {
            var stack = new Stack<DiskFileSystemItem>();
            stack.Push(node);
            while (stack.Count > 0)
            {
                var currentNode = stack.Pop();
                if (!currentNode.IsDirectory)
                {
                    totalSize += (long)currentNode.Size;
                    fileCount += 1;
                    continue;
                }
                if (currentNode.Children != null)
                {
                    for (int j = 0; j < currentNode.Children.Count; j++)
                    {
                        stack.Push(currentNode.Children[j]);
                    }
                }
            }
        }

        // BFS Concurrent - no recursion, uses explicit queue
        private void ComputeSizesParallel(DiskFileSystemItem root, int numThreads)
        {
            // A root that is a file, or that has no children, is left untouched.
            if (!root.IsDirectory || root.Children == null)
            {
                return;
            }

            var queue = new ConcurrentQueue<DiskFileSystemItem>();
            queue.Enqueue(root);

            var tasks = new List<Task>();
            // Each folder taken from the queue gets its totals from a full Walk of its own
            // subtree, and its subfolders are then queued. Every folder's result is therefore
            // independent, and threads share no running sums. A thread that finds the queue empty
            // ends, while the thread that queued more children keeps looping and takes them.
            for (int t = 0; t < numThreads; t++)
            {
                var task = Task.Run(() =>
                {
                    while (queue.TryDequeue(out var node))
                    {
                        long totalSize = 0;
                        int fileCount = 0;
                        Walk(node, ref totalSize, ref fileCount);
                        node.Size = (ulong)totalSize;
                        node.TotalFileCount = fileCount;

                        if (node.Children != null)
                        {
                            // Locks the child list while its subfolders are queued.
                            lock (node.Children)
                            {
                                for (int j = 0; j < node.Children.Count; j++)
                                {
                                    var child = node.Children[j];
                                    if (child.IsDirectory)
                                    {
                                        queue.Enqueue(child);
                                    }
                                }
                            }
                        }
                    }
                });
                tasks.Add(task);
            }

            // Blocks until every worker has finished.
            Task.WaitAll(tasks.ToArray());
        }

        /// <summary>
        /// Climbs Parent links to the top node, searches down from it for the first node whose
        /// FullPath equals the item's path, and removes that node from its parent. A top node that
        /// matches has no parent, so it is not removed.
        /// </summary>
        private void DeleteFromHierarchy(DiskFileSystemItem item)
        {
            var rootItem = item;
            while (rootItem.Parent != null)
            {
                rootItem = rootItem.Parent;
            }
            DiskFileSystemItem foundNode = null;
            if (rootItem != null)
            {
                foundNode = FindNode(rootItem, item.FullPath);
            }
            if (foundNode != null)
            {
                var parent = foundNode.Parent;
                if (parent != null)
                {
                    parent.Children.Remove(foundNode);
                }
            }
        }

        /// <summary>
        /// Depth-first search using ordinal path equality. It returns the first match found, or
        /// null if there is none.
        /// </summary>
        private DiskFileSystemItem FindNode(DiskFileSystemItem root, string path)
        {
            var stack = new Stack<DiskFileSystemItem>();
            stack.Push(root);
            while (stack.Count > 0)
            {
                var node = stack.Pop();
                if (node.FullPath == path)
                {
                    return node;
                }
                else if (node.Children != null)
                {
                    for (int i = 0; i < node.Children.Count; i++)
                    {
                        stack.Push(node.Children[i]);
                    }
                }
            }
            return null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Empties the index under the lock, then clears and drops the tree. The shared _instance
        /// still refers to this object afterwards.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposeCalled)
                return;

            _disposeCalled = true;
            
            lock (_fileListLock)
            {
                _filesList.Clear();
                _filesSet.Clear();
            }
            
            _root?.Clear();
            _root = null;
        }
        #endregion

        /// <summary>
        /// Recomputes folder totals on one thread per processor and then sorts the tree. It returns
        /// null if nothing has been added yet.
        /// </summary>
        public DiskFileSystemItem GetLiveHierarchy()
        {
            if (_root != null)
            {
                ComputeSizesParallel(_root, Environment.ProcessorCount);
                _root.SortRecursive();
            }

            return _root;
        }

        public int GetNum()
        {
            lock (_fileListLock)
                return _filesList.Count;
        }
 
        /// <summary>
        /// Enumerable.Sum has no ulong overload, so sizes are summed as decimal and cast back at
        /// the end.
        /// </summary>
        public ulong GetSize()
        {
            lock (_fileListLock)
                return (ulong)_filesList.Sum(item => (decimal)item.Size);
        }

        /// <summary>
        /// Returns a copy of the list, so callers can enumerate it without the lock. The items
        /// themselves are shared.
        /// </summary>
        public List<DiskFileSystemItem> GetFiles()
        {
            lock (_fileListLock)
            {
                return new List<DiskFileSystemItem>(_filesList);
            }
        }

        #region Sort

        private void SortDataFolderSize()
        {
            _root.SortRecursive();
        }

        /// <summary>
        /// Sorts every folder's children by TotalFileCount, largest first, recursing into each
        /// child. The counts only mean something after ComputeSizesParallel has run, as it does in
        /// GetLiveHierarchy.
        /// </summary>
        private void SortDataFolderNrOfFiles()
        {
            void Sort(DiskFileSystemItem node)
            {
                if (node.Children == null || 0 == node.Children.Count)
                {
                    return;
                }
                else
                {
                    // Comparing y to x gives the descending order. For example, counts 3, 9 and 1
                    // end up as 9, 3, 1.
                    node.Children.Sort(new Comparison<DiskFileSystemItem>
                    ((x, y) => y.TotalFileCount.CompareTo(x.TotalFileCount)));
                    for (int i = 0; i < node.Children.Count; i++)
                    {
                        Sort(node.Children[i]);
                    }
                }
            }
            Sort(_root);
        }
        #endregion
        

        /// <summary>
        /// Returns the tree as it is, without recomputing sizes or sorting, unlike
        /// GetLiveHierarchy.
        /// </summary>
        public DiskFileSystemItem GetHierarchy()
        {
            return _root;
        }

        /// <summary>
        /// Inserts into the tree only. The list, the set, the lock and the size threshold are not
        /// involved, and item.FullPath must be non-null because it is split.
        /// </summary>
        public bool AddItem(DiskFileSystemItem item)
        {
            AddFileToHierarchy(item);
            return true;
        }

        /// <summary>
        /// Returns true even when no node matched.
        /// </summary>
        public bool RemoveItem(DiskFileSystemItem item)
        {
            DeleteFromHierarchy(item);
            return true;
        }
    }
}
