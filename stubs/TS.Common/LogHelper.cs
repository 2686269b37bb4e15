// Stand-in for the outside TS.Common.Helpers.LogHelper: its trace lines go to NLog.
using System;

namespace TS.Common.Helpers
{
    public static class LogHelper
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetLogger("LogHelper");

        public static void Mail(string message) => Logger.Debug(message);

        public static void Mail(string message, Exception ex) => Logger.Error(ex, message);
    }
}
