using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace DuplicateFileDeleter.Properties
{
    /// <summary>
    /// The background scan's settings, read from the exe config's appSettings that the monitor
    /// settings dialog writes (MonitorPath, MonitorTime, IsOpenMonitor), and ScanStatus.
    /// </summary>
    public sealed class SettingDll
    {
        private SettingDll()
        {
            Reload();
        }

        public static SettingDll Default { get; } = new SettingDll();

        /// <summary>
        /// The watched folders (MonitorPath, joined with the literal text "/r/n").
        /// </summary>
        public List<string> MonitorPath { get; set; }

        /// <summary>
        /// The time between two background scans (MonitorTime, in minutes; 10 when not a positive number).
        /// </summary>
        public TimeSpan MonitorInterval { get; set; }

        /// <summary>
        /// Monitoring is on (IsOpenMonitor: on unless "FALSE").
        /// </summary>
        public bool RealtimeBackstageScanning { get; set; }

        /// <summary>
        /// When the background scan was last started.
        /// </summary>
        public string ScanStatus { get; set; }

        /// <summary>
        /// Reads the settings from the exe config again.
        /// </summary>
        public void Reload()
        {
            var settings = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings;
            string paths = settings["MonitorPath"]?.Value;
            MonitorPath = string.IsNullOrEmpty(paths) ? new List<string>() : paths.Split(new[] { "/r/n" }, StringSplitOptions.RemoveEmptyEntries).ToList();
            MonitorInterval = TimeSpan.FromMinutes(int.TryParse(settings["MonitorTime"]?.Value, out int minutes) && minutes > 0 ? minutes : 10);
            RealtimeBackstageScanning = settings["IsOpenMonitor"]?.Value != "FALSE";
            ScanStatus = settings["ScanStatus"]?.Value;
        }

        /// <summary>
        /// Writes ScanStatus to the exe config.
        /// </summary>
        public void Save()
        {
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings.Remove("ScanStatus");
            config.AppSettings.Settings.Add("ScanStatus", ScanStatus);
            config.Save();
        }
    }
}
