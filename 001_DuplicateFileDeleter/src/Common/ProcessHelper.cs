using System;
using System.Diagnostics;

namespace DuplicateFileDeleter.Common
{
    /// <summary>
    /// Process helpers MProcessHelper uses.
    /// </summary>
    public static class ProcessHelper
    {
        /// <summary>
        /// Ends every process of that name except those the filter picks out.
        /// </summary>
        public static void Kill(string name, Func<Process, bool> except)
        {
            foreach (Process process in Process.GetProcessesByName(name))
            {
                if (!except(process))
                {
                    process.Kill();
                }
            }
        }
    }
}
