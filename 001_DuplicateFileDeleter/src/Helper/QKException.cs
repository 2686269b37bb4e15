using System;
using NLog;

namespace DuplicateFileDeleter.Helper
{
    /// <summary>
    /// Runs an action whose failure must not reach the caller; the failure goes to the log.
    /// </summary>
    public static class QKException
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public static void Act(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }
    }
}
