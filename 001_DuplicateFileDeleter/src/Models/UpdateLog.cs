/*
 * Implements the ILog interface from UpdateCom by forwarding to an NLog logger named after this
 * class. Exceptions are logged at Error level with the title as the message. Both WriteLog
 * overloads log at Info level.
 */
using System;

using NLog;
using UpdateCom.Helpers;



namespace DuplicateFileDeleter.Models
{
    public class UpdateLog : ILog
    {
        private readonly ILogger logger = LogManager.GetCurrentClassLogger();
        public void WriteExceptionLog(string exceptionTitle, Exception ex)
        {
            logger.Error(ex, exceptionTitle);
        }

        /// <summary>
        /// The format string and args are passed to NLog, which formats them itself.
        /// </summary>
        public void WriteLog(string format, params object[] args)
        {
            logger.Info(format, args);
        }

        public void WriteLog(object obj)
        {
            logger.Info<object>(obj);
        }
    }
}
