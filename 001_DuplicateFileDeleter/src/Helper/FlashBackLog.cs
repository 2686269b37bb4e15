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

        public void Error(string a, Exception e)
        {
            logger.Error(e, a);
        }

        public void Fatal(string a, Exception e)
        {
            logger.Fatal(e, a);
        }

        public void Fatal(string a)
        {
            logger.Fatal(a);
        }

        public void Info(string a)
        {
            logger.Info(a);
        }

        public void Warn(string a, Exception e)
        {
            logger.Warn(e, a);
        }
    }
}
