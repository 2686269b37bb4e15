using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using DuplicateFileDeleter.BLL;
using DuplicateFileDeleter.Helper;
using DuplicateFileDeleter.Models.Scan;
using DuplicateFileDeleter.Properties;
using DuplicateFileDeleter.Resources;
using Xunit;

namespace DuplicateFileDeleter.Tests
{
    /// <summary>
    /// The folder monitor: BackStageManager's background scan of the watched folders (ScannerMaster on
    /// the duplicate search) and the settings it reads, on folders under the temp folder.
    /// </summary>
    public class MonitorTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "MonitorTests_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The finish callback can arrive from the background scan's thread. The blocking
        /// collection is thread-safe and lets Next wait for it.
        /// </summary>
        private readonly BlockingCollection<Tuple<bool, string>> _results = new BlockingCollection<Tuple<bool, string>>();

        /// <summary>
        /// DataBasePath is static. It is restored in Dispose so later tests see the original
        /// database.
        /// </summary>
        private readonly string _oldDataBase = SQLiteConfigHelper.DataBasePath;

        public void Dispose()
        {
            // The manager is a shared instance. Stopping it keeps a round from running into the
            // next test or into the folder being deleted.
            BackStageManager.Instance.StopScan();
            SQLiteConfigHelper.DataBasePath = _oldDataBase;
            Scan.ExceptFolders.Clear();
            Scan.ExceptFolderName.Clear();
            // Pooled connections can keep Config.db open, which would stop the folder from being
            // deleted.
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            if (Directory.Exists(_root))
                Directory.Delete(_root, true);
        }

        private void Write(string relativePath, string text)
        {
            string path = Path.Combine(_root, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        private void OnFinish(bool isNew, string text)
        {
            _results.Add(Tuple.Create(isNew, text));
        }

        private Tuple<bool, string> Next()
        {
            // After 20 seconds the test fails instead of hanging.
            Assert.True(_results.TryTake(out Tuple<bool, string> result, TimeSpan.FromSeconds(20)), "no background scan finished");
            return result;
        }

        private static string Result(int groups, int files)
        {
            // The expected text is built from the same resource format the manager reports with.
            return string.Format(Strings.BackStageScanResult, groups, files);
        }

        /// <summary>
        /// Saves the monitor settings into the exe config as the monitor dialog writes them.
        /// </summary>
        private static void SaveSettings(string monitorPath, string monitorTime, string isOpenMonitor)
        {
            // User level None opens the application's own config file.
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            foreach (var setting in new[] { Tuple.Create("MonitorPath", monitorPath), Tuple.Create("MonitorTime", monitorTime), Tuple.Create("IsOpenMonitor", isOpenMonitor) })
            {
                // Removing first means each key holds only the new value. A null value leaves the
                // key absent.
                config.AppSettings.Settings.Remove(setting.Item1);
                if (setting.Item2 != null)
                    config.AppSettings.Settings.Add(setting.Item1, setting.Item2);
            }
            config.Save();
        }

        [Fact]
        public void SavedSettingsAreReadBackAndTheScanRunsOnlyWhileMonitoringIsOn()
        {
            Write("A/a.txt", "twice");
            Write("A/sub/a.txt", "twice");
            // Only the two copies outside Excluded should count as duplicates: one group of 2.
            Write("A/Excluded/a.txt", "twice");
            string watched = Path.Combine(_root, "A") + "/r/n" + Path.Combine(_root, "Other");
            // A database under the test folder keeps the exclusion setting out of the real one.
            SQLiteConfigHelper.DataBasePath = Path.Combine(_root, "Config.db");
            SQLiteConfigHelper.SetValue("ExcludePath", Path.Combine(_root, "A", "Excluded") + ";");
            try
            {
                SaveSettings(watched, "3", "FALSE");
                // As at the program's start: the excluded folders are read, then the first round starts.
                Scan.LoadExceptFolders();
                BackStageManager.Instance.RestartScan(OnFinish);
                // The "Other" folder is never created, and a round still finishes with it listed.
                Assert.Equal(new[] { Path.Combine(_root, "A"), Path.Combine(_root, "Other") }, SettingDll.Default.MonitorPath);
                Assert.Equal(TimeSpan.FromMinutes(3), SettingDll.Default.MonitorInterval);
                Assert.False(SettingDll.Default.RealtimeBackstageScanning);
                // Waiting 500 ms without any result is the proof that monitoring stayed off.
                Assert.False(_results.TryTake(out _, 500), "a scan ran with monitoring off");

                // An interval that cannot be read falls back to 10 minutes.
                SaveSettings(watched, "not a number", "TRUE");
                BackStageManager.Instance.RestartScan(OnFinish);
                Assert.Equal(TimeSpan.FromMinutes(10), SettingDll.Default.MonitorInterval);
                Assert.Equal(Tuple.Create(true, Result(1, 2)), Next());

                // Restarted (the monitor dialog saved): the duplicates reported already are not new.
                BackStageManager.Instance.RestartScan(OnFinish);
                Assert.Equal(Tuple.Create(false, Result(1, 2)), Next());
            }
            finally
            {
                // Null removes all three keys, so no monitor settings are left for other tests.
                SaveSettings(null, null, null);
            }
        }
    }
}
