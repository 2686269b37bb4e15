using System;
using NLog;

namespace DuplicateFileDeleter.Helper
{
    /// <summary>
    /// The program log (NLog) as the disk page writes to it.
    /// </summary>
    public class LogHitHelper
    {
        private static readonly ILogger Logger = LogManager.GetLogger(nameof(LogHitHelper));

        public static LogHitHelper Instance { get; } = new LogHitHelper();

        public void Error(string message) { Logger.Error(message); }

        public void Error(string message, Exception exception) { Logger.Error(exception, message); }

        /// <summary>
        /// The context's text follows the message after one space; a null context leaves the
        /// message as it is.
        /// </summary>
        public void Error(string message, object context, Exception exception) { Logger.Error(exception, message + (context == null ? string.Empty : " " + context)); }

        public void Info(string message) { Logger.Info(message); }
    }
}
