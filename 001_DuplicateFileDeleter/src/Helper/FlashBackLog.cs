using System;
using NLog;

namespace DuplicateFileDeleter.Helper
{
    internal class FlashBackLog : IFlashBackLog
    {
        /// <summary>
        /// The logger is obtained but no method below writes to it; every log call is discarded.
        /// </summary>
        static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        public void Error(string a, Exception e)
        {
        }

        public void Fatal(string a, Exception e)
        {
        }

        public void Fatal(string a)
        {
        }

        public void Info(string a)
        {
        }

        public void Warn(string a, Exception e)
        {
        }
    }
}
