using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DuplicateFileDeleter.BLL.Excute;
using DuplicateFileDeleter.Models.Scan;
using DuplicateFileDeleter.Properties;
using ScanType = DuplicateFileDeleter.Enums.DuplicateFile.ScanType;

namespace DuplicateFileDeleter.BLL
{
    /// <summary>
    /// The background scans, by name. Each runs on its own thread: a duplicate search by content
    /// (ScanManager) of its folders at once, then again every SettingDll.MonitorInterval, until it is
    /// stopped. After each round, finished gets whether it found a duplicate file the groups known
    /// before did not hold (the groups given at the start, then those of the round before) and the
    /// round's groups.
    /// </summary>
    public class ScannerMaster
    {
        private readonly Dictionary<string, CancellationTokenSource> _scans = new Dictionary<string, CancellationTokenSource>();

        public static ScannerMaster Instance { get; } = new ScannerMaster();

        /// <summary>
        /// Starts the named scan of the watched folders (SettingDll.MonitorPath), stopping the one
        /// running under that name.
        /// </summary>
        public void StartScan(string name, List<IFileGroupInfo> fileGroups, Action<ScanUpdateInfo> updateInfo, Action<bool, RootFileGroups> finished, Action<Exception> error)
        {
            Run(name, null, fileGroups, updateInfo, finished, error);
        }

        /// <summary>
        /// Starts the named scan of the watched folders again.
        /// </summary>
        public void ResumeScanNew(string name, Action<ScanUpdateInfo> updateInfo, Action<bool, RootFileGroups> finished, Action<Exception> error, List<IFileGroupInfo> fileGroups)
        {
            Run(name, null, fileGroups, updateInfo, finished, error);
        }

        /// <summary>
        /// Starts the named scan again, over the given folders.
        /// </summary>
        public void ResumeScanNew(string name, Action<ScanUpdateInfo> updateInfo, Action<bool, RootFileGroups> finished, Action<Exception> error, List<string> paths)
        {
            Run(name, paths, new List<IFileGroupInfo>(), updateInfo, finished, error);
        }

        /// <summary>
        /// Stops the named scan: the round running ends unreported and no other follows.
        /// </summary>
        public void StopScan(string name)
        {
            lock (_scans)
            {
                if (_scans.TryGetValue(name, out CancellationTokenSource stop))
                {
                    stop.Cancel();
                    _scans.Remove(name);
                }
            }
        }

        private void Run(string name, List<string> paths, List<IFileGroupInfo> fileGroups, Action<ScanUpdateInfo> updateInfo, Action<bool, RootFileGroups> finished, Action<Exception> error)
        {
            var stop = new CancellationTokenSource();
            lock (_scans)
            {
                StopScan(name);
                _scans[name] = stop;
            }
            var known = new HashSet<string>(fileGroups.SelectMany(group => group.Files).Select(file => file.FullPath), StringComparer.OrdinalIgnoreCase);
            var thread = new Thread(() =>
            {
                do
                {
                    try
                    {
                        using (var manager = new ScanManager(ScanType.Content, paths ?? SettingDll.Default.MonitorPath))
                        {
                            if (updateInfo != null)
                                manager.UpdateInfo += updateInfo;
                            manager.Start();
                            using (stop.Token.Register(manager.Stop))
                                manager.Wait();
                            if (stop.IsCancellationRequested)
                                return;
                            var found = manager.RootFileGroups.AllFileGroups.SelectMany(group => group.Files).Select(file => file.FullPath).ToList();
                            finished?.Invoke(found.Any(path => !known.Contains(path)), manager.RootFileGroups);
                            known = new HashSet<string>(found, StringComparer.OrdinalIgnoreCase);
                        }
                    }
                    catch (Exception ex)
                    {
                        error?.Invoke(ex);
                    }
                }
                while (!stop.Token.WaitHandle.WaitOne(SettingDll.Default.MonitorInterval));
            });
            thread.IsBackground = true;
            thread.Name = name;
            thread.Start();
        }
    }
}
