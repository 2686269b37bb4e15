/*
 * Pipe base variant that treats the helper as running when a Process is already held or any
 * process named App.ProcessName exists, and that releases only the write pipe.
 */
using System.Diagnostics;
using System.IO.Pipes;
using System.Linq;
using NLog;

namespace DuplicateFileDeleter.Helper
{
    public abstract class NamedPipeRepair : NamedPipeBase
    {

        protected override bool CheckExistProcess()
        {
            var process = Process;
            if (process == null)
            {
                // Searches by App.ProcessName rather than the ProcessName property, and the match
                // is not stored in Process.
                process = Process.GetProcessesByName(App.ProcessName).FirstOrDefault(IsTargetProcess);
                if (process == null)
                {
                    return false;
                }
            }

            return true;
        }

        public override void NamePipeDispose()
        {
            if (WritePipe == null) return;
            WritePipe.Dispose();
            WritePipe = null;
        }

        /// <summary>
        /// Accepts every candidate, so the first process with that name counts.
        /// </summary>
        private bool IsTargetProcess(Process candidate)
        {
            return true;
        }
    }
}
