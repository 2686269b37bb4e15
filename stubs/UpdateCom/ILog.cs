// Stand-in for the outside updater's UpdateCom.Helpers.ILog: the log the updater writes to, which the program implements.
using System;

namespace UpdateCom.Helpers
{
    public interface ILog
    {
        void WriteExceptionLog(string exceptionTitle, Exception ex);

        void WriteLog(string format, params object[] args);

        void WriteLog(object obj);
    }
}
