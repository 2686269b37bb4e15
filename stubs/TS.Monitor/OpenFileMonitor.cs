// Stand-in for the outside TS.Monitor open-file monitor: named monitor instances and the event it raises
// when its process scan ends. It watches no processes, so the event is never raised.
using System;
using System.Collections.Concurrent;

namespace TS.Monitor
{
    public class MonitorManager
    {
        private static readonly ConcurrentDictionary<string, MonitorManager> Instances = new ConcurrentDictionary<string, MonitorManager>();

        private MonitorManager(string name) { Name = name; }

        public string Name { get; }

        /// <summary>The monitor of that name, made on first use.</summary>
        public static MonitorManager GetInstance(string name) => Instances.GetOrAdd(name, n => new MonitorManager(n));
    }

    public class OpenFileMonitorHelper
    {
        public static OpenFileMonitorHelper Instance { get; } = new OpenFileMonitorHelper();

        public void CreateOpenFileMonitor() { }
    }

    public static class OpenFileStatisticsToken
    {
        public static event EventHandler OnProcessScanFinish;

        internal static void Finish(object sender) => OnProcessScanFinish?.Invoke(sender, EventArgs.Empty);
    }
}
