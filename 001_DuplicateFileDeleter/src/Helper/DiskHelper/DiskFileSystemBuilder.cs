using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DuplicateFileDeleter.Models.DiskModels;
using DuplicateFileDeleter.Models;
using System.IO;

namespace DuplicateFileDeleter.Helper.DiskHelper
{
    /// <summary>
    /// Builds and holds one in-memory tree of folders and files under _root. _filesList and
    /// _filesSet keep a flat index of the same file items and are read and written only under
    /// _fileListLock.
    /// </summary>
    public class DiskFileSystemBuilder : IDisposable
    {
        private bool _disposeCalled;
        private DiskFileSystemItem _root;
        private string _rootPath;
        private readonly List<DiskFileSystemItem> _filesList;
        /// <summary>
        /// The set uses case-insensitive ordinal comparison, so two paths that differ only in
        /// letter case count as one file, as they do on Windows.
        /// </summary>
        private readonly HashSet<string> _filesSet;
        private readonly object _fileListLock;
        private long _sizeThreshold;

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
            _sizeThreshold = 0;
        }

        #region File
        /// <summary>
        /// Normalize path for consistent comparison and storage
        /// </summary>
        private string NormalizePath(string path)
        {
            // Null or empty input gives null, and callers must allow for a null path.
            if (string.IsNullOrEmpty(path))
                return null;
            
            try
            {
                // Path.GetFullPath throws on paths it cannot handle. In that case the input is
                // kept unchanged, so a stored path may be absolute or exactly as the caller passed
                // it.
                return Path.GetFullPath(path);
            }
            catch
            {
                return path;
            }
        }

        public void Clear(string newRootPath = null)
        {
            lock (_fileListLock)
            {
                _filesList.Clear();
                _filesSet.Clear();
            }
        }

        /// <summary>
        /// Iterative depth-first walk with an explicit stack, so a deep tree cannot overflow the
        /// call stack. Only file items go into the flat index; directories are just passed through.
        /// </summary>
        private void CollectExistingFiles(DiskFileSystemItem root)
        {
            var stack = new Stack<DiskFileSystemItem>();
            stack.Push(root);
            while (stack.Count > 0)
            {
                var item = stack.Pop();
                if (item.Type == DiskFileSystemItemType.File)
                {
                    _filesList.Add(item);
                    _filesSet.Add(item.Path); // Already normalized
                    continue;
                }
                if (item.ChildItems != null)
                {
                    for (int i = 0; i < item.ChildItems.Count; i++)
                    {
                        stack.Push(item.ChildItems[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Public API to add a file. Returns true if added, false if below threshold or exists.
        /// </summary>
        public bool AddFile(string filePath, ulong size, DateTime? lastModifiedTime = null)
        {
            var normalizedPath = NormalizePath(filePath);

            // Check size threshold before acquiring lock
            if (size < (ulong)_sizeThreshold)
                return false;

            lock (_fileListLock)
            {
                // Duplicates are matched by normalized path against the case-insensitive set, so
                // "C:\A.txt" and "c:\a.txt" collide.
                if (normalizedPath != null && _filesSet.Contains(normalizedPath))
                    return false;

                return AddFileInternal(normalizedPath, size, lastModifiedTime);
            }
        }

        private bool AddFileInternal(string normalizedPath, ulong size, DateTime? lastModifiedTime)
        {
            // With no time given, the time of adding stands in as the modification time.
            var now = lastModifiedTime ?? DateTime.Now;
            var fileItem = new DiskFileSystemItem
            {
                IsPath = true,
                Path = normalizedPath,
                Type = DiskFileSystemItemType.File,
                Size = size,
                NrOfAllFiles = 1,
                LastModified = now
            };

            // The list, the set and the tree are updated together under the caller's lock, so the
            // three stay consistent for this path.
            _filesList.Add(fileItem);
            _filesSet.Add(normalizedPath);
            AddFileToHierarchy(fileItem);
            return true;
        }

        private void AddFileToHierarchy(DiskFileSystemItem fileItem)
        {
            if (_root == null)
            {
                _root = new DiskFileSystemItem
                {
                    IsPath = true,
                    Path = null,
                    Type = DiskFileSystemItemType.Directory,
                    ChildItems = new List<DiskFileSystemItem>()
                };
            }

            // The path is split on backslashes and the last part is taken as the file name. For
            // "C:\a\b.txt" the parts are "C:", "a", "b.txt", which gives directory nodes "C:\" and
            // "C:\a\" with the file under the second.
            var parts = fileItem.Path.Split('\\');
            var currentNode = _root;
            for (int i = 0; i < parts.Length - 1; i++)
            {
                // Empty parts come from leading or doubled backslashes and are skipped, so they
                // never create nameless folders.
                if (string.IsNullOrEmpty(parts[i]))
                    continue;
                var next = DiskModel.GetChildItem(currentNode, parts[i] + "\\");
                if (next == null)
                {
                    // Normalize the directory path building
                    string dirPath;
                    // Children of _root start their path fresh. Deeper folders append to the
                    // parent's path, which already ends in a backslash.
                    if (currentNode == _root)
                    {
                        dirPath = parts[i] + "\\";
                    }
                    else
                    {
                        dirPath = currentNode.Path + parts[i] + "\\";
                    }
                    next = new DiskFileSystemItem
                    {
                        IsPath = true,
                        Path = dirPath,
                        Type = DiskFileSystemItemType.Directory,
                        ChildItems = new List<DiskFileSystemItem>(),
                        ParentItem = currentNode
                    };
                    if (currentNode.ChildItems == null)
                    {
                        currentNode.ChildItems = new List<DiskFileSystemItem>();
                    }
                    currentNode.ChildItems.Add(next);
                }
                currentNode = next;
            }
            if (currentNode != null)
            {
                if (currentNode.ChildItems == null)
                    currentNode.ChildItems = new List<DiskFileSystemItem>();
                currentNode.ChildItems.Add(fileItem);
                fileItem.ParentItem = currentNode;
            }
        }

        /// <summary>
        /// Remove a file item from the hierarchy
        /// </summary>
        public bool RemoveItem(string path)
        {
            lock (_fileListLock)
            {
                // Iterates a snapshot so that removing from _filesList inside the loop does not
                // break the enumeration. Matching uses exact, case-sensitive string equality,
                // unlike _filesSet.
                foreach (var item in _filesList.ToList())
                {
                    if (item.Path == path)
                    {
                        var deleteResult = _filesSet.Remove(item.Path);
                        DeleteFromHierarchy(item);
                        // Reports success if the item left either the list or the set.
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
            // Scans one folder and everything below it with an explicit stack instead of
            // recursion. It returns false if any subfolder could not be listed or was skipped for
            // length.
            var dirInfo = new ZlpDirectoryInfo(dirPath);
            var dirItem = new DiskFileSystemItem()
            {
                IsPath = true,
                Path = dirInfo.FullName,
                Type = DiskFileSystemItemType.Directory
            };
            DuplicateFileDeleter.Models.Message.ProcessAddlMessageContent = $"{FeedbackCommon.AppLogic.GetValueOf("$_ADDING")}: {dirItem.Path}";
            if (_root == null)
            {
                // The root path always ends in a backslash, so "C:\data" becomes "C:\data\".
                _rootPath = dirInfo.FullName[dirInfo.FullName.Length - 1] != '\\' ? $@"{ dirInfo.FullName}\": dirInfo.FullName;
                _root = new DiskFileSystemItem()
                {
                    IsPath = true,
                    Path = _rootPath,
                    Type = DiskFileSystemItemType.Directory,
                    ChildItems = new List<DiskFileSystemItem>(),
                };
            }

            if (dirInfo.FullName.Length > 256)
            {
                AppStatic.Logger($"too long path ({dirInfo.FullName.Length} characters):{dirInfo.FullName}", NLog.LogLevel.Warn);
            }

            bool addRes = true;
            var stack = new Stack<Tuple<IZlpFileSystemInfo, DiskFileSystemItem>>();
            stack.Push(Tuple.Create<IZlpFileSystemInfo, DiskFileSystemItem>(dirInfo, _root));
            while (stack.Count > 0)
            {
                var popItem = stack.Pop();
                var entryInfo = popItem.Item1;
                var parentItem = popItem.Item2;
                // On cancellation the partly built level is cleared and the scan stops at once, so
                // the tree keeps only what was finished before it.
                if (MonitorThreadWorkProcess1.IsCancellationRequested)
                {
                    parentItem.Clear();
                    AppStatic.Logger(">>>CANCELLED<<<:", NLog.LogLevel.Warn);
                    break;
                }
                if (entryInfo is ZlpFileInfo fileInfo)
                {
                    // When shortcut checking is off, media files that resolve to an existing
                    // target other than themselves are skipped, so a link and its target are not
                    // both listed.
                    if (!DMessage.CheckMenuModel.AllowCheckShortCut 
                        && DiskDirectoryWatcher.VideoAndAudio.Contains(fileInfo.Extension.ToLower()))
                    {
                        string linkTarget = VideoAudioInfoProvider.GetWindowsShortCutTargetFromShellFile(fileInfo.FullName);
                        if (linkTarget != fileInfo.FullName && File.Exists(linkTarget))
                            continue;
                    }

                    string fullPath = null;
                    try
                    {
                        fullPath = fileInfo.FullName;
                    }
                    catch (Exception ex)
                    {
                        AppStatic.Logger(ex);
                        AppStatic.Logger($"too long path please shorten location or file name to proceed: " +
                            $"{fileInfo.FullName}({fileInfo.FullName.Length} characters)", NLog.LogLevel.Warn);
                    }
                    // Refresh makes Length and LastWriteTime reflect the file's state now rather
                    // than any cached values.
                    fileInfo.Refresh();
                    var fileItem = new DiskFileSystemItem()
                    {
                        IsPath = true,
                        Path = fullPath,
                        Type = DiskFileSystemItemType.File,
                        ParentItem = parentItem,
                        Size = (ulong)fileInfo.Length,
                        NrOfAllFiles = 1,
                        LastModified = fileInfo.LastWriteTime
                    };
                    DuplicateFileDeleter.Models.Message.ProcessAddlMessageContent = $"{FeedbackCommon.AppLogic.GetValueOf("$_ADDING")}: {fileItem.Path}";
                    if (_fileListLock != null)
                    {
                        // Only the flat index is shared across threads, so only it is locked. The
                        // tree nodes here are built by this call alone.
                        lock (_fileListLock)
                        {
                            _filesList.Add(fileItem);
                            _filesSet.Add(fullPath);
                        }
                    }
                    if (parentItem.ChildItems == null)
                    {
                        parentItem.ChildItems = new List<DiskFileSystemItem>();
                    }
                    parentItem.ChildItems.Add(fileItem);
                }
                else if (entryInfo is ZlpDirectoryInfo dirInfox)
                {
                    ZlpDirectoryInfo[] subDirs;
                    ZlpFileInfo[] subFiles;
                    try
                    {
                        // Reparse points such as junctions are entered only when shortcut checking
                        // is on. Otherwise they are logged and not descended, which keeps a link
                        // from looping back into a folder already scanned.
                        if (DMessage.CheckMenuModel.AllowCheckShortCut
                        || !ZlpIOHelper.GetFileAttributes(dirInfox.FullName).HasFlag(ZetaLongPaths.Native.FileAttributes.ReparsePoint))
                        {
                            subDirs = dirInfox.GetDirectories();
                            subFiles = dirInfox.GetFiles();
                        }
                        else
                        {
                            AppStatic.Logger($"Reparse error scanning directory {dirInfox.FullName}:", NLog.LogLevel.Error);
                            continue;
                        }
                    }
                    catch (Exception ex)
                    {
                        AppStatic.Logger(ex);
                        addRes = false;
                            continue;
                    }
                    var fullPath = dirInfox.FullName;
                    // Folders longer than 256 characters are logged and left out together with
                    // their contents.
                    if (fullPath.Length > 256)
                    {
                        AppStatic.Logger($"too long path({fullPath.Length} characters): {fullPath}", NLog.LogLevel.Warn);
                        addRes = false;
                            continue;
                    }
                    // Direct children of _root keep the path as ZetaLongPaths reports it. Deeper
                    // folders get a trailing separator so that child paths can be compared by
                    // prefix.
                    if (parentItem != _root && fullPath[fullPath.Length - 1] != '\\')
                    {
                        fullPath += AppStatic.DirSeparator;
                    }
                    var dirItem1 = new DiskFileSystemItem()
                    {
                        IsPath = true,
                        Path = fullPath,
                        Type = DiskFileSystemItemType.Directory,
                        ParentItem = parentItem,
                        ChildItems = new List<DiskFileSystemItem>(),
                    };
                    if (parentItem.ChildItems == null)
                    {
                        parentItem.ChildItems = new List<DiskFileSystemItem>();
                    }
                    parentItem.ChildItems.Add(dirItem1);
                    
                    for (int i = 0; i < subDirs.Length; i++)
                    {
                        stack.Push(Tuple.Create<IZlpFileSystemInfo, DiskFileSystemItem>(subDirs[i], dirItem1));
                    }
                    // Files are pushed after subfolders, so the stack pops them first and a
                    // folder's files are added before its subfolders are entered.
                    for (int i = 0; i < subFiles.Length; i++)
                    {
                        stack.Push(Tuple.Create<IZlpFileSystemInfo, DiskFileSystemItem>(subFiles[i], dirItem1));
                    }
                }
            }
            return addRes;
        }
       
        /// <summary>
        /// Sums size and count over every file below node at any depth. Directory nodes add nothing
        /// of their own.
        /// </summary>
        private void Walk(DiskFileSystemItem node, ref long totalSize, ref int fileCount)
        {
            var stack = new Stack<DiskFileSystemItem>();
            stack.Push(node);
            while (stack.Count > 0)
            {
                var currentNode = stack.Pop();
                if (currentNode.Type == DiskFileSystemItemType.File)
                {
                    totalSize += (long)currentNode.Size;
                    fileCount += 1;
                    continue;
                }
                if (currentNode.ChildItems != null)
                {
                    for (int j = 0; j < currentNode.ChildItems.Count; j++)
                    {
                        stack.Push(currentNode.ChildItems[j]);
                    }
                }
            }
        }

        // BFS Concurrent - no recursion, uses explicit queue
        private void ComputeSizesParallel(DiskFileSystemItem root, int numThreads)
        {
            if (root.Type != DiskFileSystemItemType.Directory || root.ChildItems == null)
            {
                return;
            }

            var queue = new ConcurrentQueue<DiskFileSystemItem>();
            queue.Enqueue(root);

            var tasks = new List<Task>();
            for (int t = 0; t < numThreads; t++)
            {
                var task = Task.Run(() =>
                {
                    while (queue.TryDequeue(out var node))
                    {
                        long totalSize = 0;
                        int fileCount = 0;
                        Walk(node, ref totalSize, ref fileCount);
                        node.Size += (ulong)totalSize;
                        node.NrOfAllFiles += fileCount;

                        if (node.ChildItems != null)
                        {
                            // The child list is locked while it is read, so enqueuing does not
                            // collide with another writer that also locks it. Only directories are
                            // queued, because a file's own size is already final.
                            lock (node.ChildItems)
                            {
                                for (int j = 0; j < node.ChildItems.Count; j++)
                                {
                                    var child = node.ChildItems[j];
                                    if (child.Type == DiskFileSystemItemType.Directory)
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

            // Blocks until every worker has drained the queue, so sizes are complete when this
            // returns.
            Task.WaitAll(tasks.ToArray());
        }

        private void DeleteFromHierarchy(DiskFileSystemItem item)
        {
            // Climbs to the topmost ancestor and searches from there by path. The node removed is
            // the first match found in depth-first order.
            var rootItem = item;
            while (rootItem.ParentItem != null)
            {
                rootItem = rootItem.ParentItem;
            }
            DiskFileSystemItem characterLocation = null;
            if (rootItem != null)
            {
                characterLocation = FindNode(rootItem, item.Path);
            }
            if (characterLocation != null)
            {
                var parent = characterLocation.ParentItem;
                if (parent != null)
                {
                    parent.ChildItems.Remove(characterLocation);
                }
            }
        }

        private DiskFileSystemItem FindNode(DiskFileSystemItem root, string path)
        {
            var stack = new Stack<DiskFileSystemItem>();
            stack.Push(root);
            while (stack.Count > 0)
            {
                var data = stack.Pop();
                // Exact, case-sensitive path comparison.
                if (data.Path == path)
                {
                    return data;
                }
                else if (data.ChildItems != null)
                {
                    for (int i = 0; i < data.ChildItems.Count; i++)
                    {
                        stack.Push(data.ChildItems[i]);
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

        protected virtual void Dispose(bool disposing)
        {
            // Guards against running twice. Later calls do nothing.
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

        private bool IsWatcherEntityOrRemoved(DiskFileSystemItem item)
        {
            // Because && binds tighter than ||, file items always return true. Directories return
            // true only when all three folder conditions hold.
            if (item.Type == DiskFileSystemItemType.File
                //if not in the folder list to monitor
                || item.Path.Length < 80
                && !item.Path.Split('\\')[1].ContainsCaseInsensitive("users")
                     && MD.AppMonitorData.FKs.All(data => item.Path.ContainsCaseInsensitive(data.Path) == false))
            {
                return true;
            }

            return false;
        }
        #endregion

        public DiskFileSystemItem GetLiveHierarchy()
        {
            if (_root != null)
            {
                // Totals are worked out on all processor cores before sorting, so the sort sees
                // finished sizes.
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
 
        public ulong GetSize()
        {
            lock (_fileListLock)
                return (ulong)_filesList.Sum(item => (decimal)item.Size);
        }

        public List<DiskFileSystemItem> GetFiles()
        {
            lock (_fileListLock)
            {
                // Returns a copy so that callers can enumerate it outside the lock while scans
                // keep adding files.
                var fileListCopy = new List<DiskFileSystemItem>(_filesList);
                return fileListCopy;
            }
        }

        #region Sort

        private void SortDataFolderSize()
        {
            _root.SortRecursive();
        }

        private void SortDataFolderNrOfFiles()
        {
            void Sort(DiskFileSystemItem node)
            {
                if (node.ChildItems == null || 0 == node.ChildItems.Count)
                {
                    return;
                }
                else
                {
                    // Sorts by file count, largest first, at every level.
                    node.ChildItems.Sort(new Comparison<DiskFileSystemItem>
                    ((x, y) => y.NrOfAllFiles.CompareTo(x.NrOfAllFiles)));
                    for (int i = 0; i < node.ChildItems.Count; i++)
                    {
                        Sort(node.ChildItems[i]);
                    }
                }
            }
            Sort(_root);
        }
        #endregion
        

        public DiskFileSystemItem GetHierarchy()
        {
            return _root;
        }

        private DiskFileSystemItem CopyRootForFilterResult(DiskFileSystemItem root)
        {
            // The copy starts with zero size and count. Files marked as duplicates are added as
            // the same objects, not copies, while other folders are filtered recursively.
            DiskFileSystemItem res = new DiskFileSystemItem()
            {
                IsPath = true,
                Path = root.Path,
                Type = root.Type,
                Size = 0,
                NrOfAllFiles = 0,
            };

            try
            {
                try
                {
                    if (root.ChildItems != null)
                    {
                        res.ChildItems = new List<DiskFileSystemItem>();
                        for (int i = 0; i < root.ChildItems.Count; i++)
                        {
                            var data = root.ChildItems[i];
                            if (data.ToDuplicate)
                            {
                                if (data.Type == DiskFileSystemItemType.File)
                                {
                                    res.ChildItems.Add(data);
                                }
                                else
                                {
                                    var resChildItem = DuplicateHelper.TreeFilterDuplicate(data);
                                    if (resChildItem != null)
                                    {
                                        res.ChildItems.Add(resChildItem);
                                    }
                                }
                            }
                            else
                            {
                                var nextRound = CopyRootForFilterResult(data);
                                if (nextRound != null)
                                {
                                    res.ChildItems.Add(nextRound);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    AppStatic.Logger(ex);
                }

                return res;
            }
            catch (Exception e)
            {
                AppStatic.Logger(e);
            }

            // Null is returned only when the outer handler catches an exception. Errors inside the
            // loop still return the partial result.
            return null;
        }

        public bool AddItem(DiskFileSystemItem item)
        {
            // Bypasses the threshold check, the duplicate check and the flat index, and changes
            // only the tree.
            AddFileToHierarchy(item);
            return true;
        }

        public bool RemoveItem(DiskFileSystemItem item)
        {
            DeleteFromHierarchy(item);
            return true;
        }
    }
}
