// Stand-in for the outside TSUI.Services: the scanner's state (stop flag, the licence last read, the
// room a move lacked), the scan settings and the error log. It never reads a licence: LastLicense is
// a free one (Type 0, no purchase) unless a test sets another.
using System;

namespace TSUI.Services
{
    public static class Scaner
    {
        public static bool IsStop { get; set; }

        public static License LastLicense { get; set; } = new License();

        public static long NotEnoughSpaceSize { get; set; }
    }

    public class License
    {
        public DateTime Time { get; set; }

        /// <summary>
        /// 0: no purchase.
        /// </summary>
        public int Type { get; set; }
    }

    public class Config
    {
        public static Config Instance { get; } = new Config();

        public ScanConfig ScanConfig { get; } = new ScanConfig();
    }

    public class ScanConfig
    {
        public bool AutoRemove { get; set; }
    }

    public static class Log
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetLogger("TSUI.Services");

        public static void Error(Exception e) => Logger.Error(e);
    }
}
