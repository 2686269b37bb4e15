/*
 * Adapts the FlashBack logging interface to NLog by forwarding each call to the NLog method of the
 * same level.
 */
using System;
using NLog;
using TS.Common.FlashBack;

namespace DuplicateFileDeleter.Helper
{
    internal class FlashBackLog : IFlashBackLog
    {
        /// <summary>
        /// Every method below writes to this logger.
        /// </summary>
        static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        public void Error(string message, Exception e)
        {
            // NLog takes the exception first and the message second, so the argument order is
            // reversed from this interface.
            logger.Error(e, message);
        }

        public void Fatal(string message, Exception e)
        {
            logger.Fatal(e, message);
        }

        /// <summary>
        /// Overload for fatal events that carry no exception.
        /// </summary>
        public void Fatal(string message)
        {
            logger.Fatal(message);
        }

        public void Info(string message)
        {
            logger.Info(message);
        }

        public void Warn(string message, Exception e)
        {
            logger.Warn(e, message);
        }
    }
}
