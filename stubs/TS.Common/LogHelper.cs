// Stand-in for the outside TS.Common.Helpers.LogHelper: its Mail trace goes to the .NET trace listeners.
using System;
using System.Diagnostics;

namespace TS.Common.Helpers
{
    public static class LogHelper
    {
        public static void Mail(string message) { Trace.WriteLine(message); }

        public static void Mail(string message, Exception exception) { Trace.WriteLine(message + Environment.NewLine + exception); }
    }
}
