// Stand-in for the outside TS.Common.FlashBack crash collector: it writes every unhandled exception to its log and hands it to the callbacks; it sends nothing anywhere.
using System;
using System.Threading.Tasks;

namespace TS.Common.FlashBack
{
    public interface IFlashBackLog
    {
        void Error(string message, Exception e);
        void Fatal(string message, Exception e);
        void Fatal(string message);
        void Info(string message);
        void Warn(string message, Exception e);
    }

    public interface IGAManager
    {
        void AsynSendGAReport(string category, string action, string label);
    }

    public class FlashBackCollect
    {
        public FlashBackCollect(int productId, IFlashBackLog log, int productVersion, IGAManager gaManager, Action<Exception> onUnhandled, Action<Exception> onUnobservedTask)
        {
            AppDomain.CurrentDomain.UnhandledException += (s, e) =>
            {
                var ex = e.ExceptionObject as Exception;
                log.Fatal("Unhandled exception", ex);
                onUnhandled?.Invoke(ex);
            };
            TaskScheduler.UnobservedTaskException += (s, e) =>
            {
                log.Error("Unobserved task exception", e.Exception);
                onUnobservedTask?.Invoke(e.Exception);
            };
        }
    }
}
