/*
 * Pipe base variant that counts the helper as running only if a Process is already held or a
 * process named by ProcessName has a main window, and that releases both pipes.
 */
using System;
using System.Diagnostics;
using System.IO.Pipes;
using System.Linq;
using NLog;

namespace DuplicateFileDeleter.Helper
{
    public abstract class NamedPipeSingleton : NamedPipeBase
    {
        protected override bool CheckExistProcess()
        {
            var process = Process;
            if (process == null)
            {
                // A zero MainWindowHandle means no main window, so windowless instances with the
                // same name are skipped; the match is not kept in Process.
                process = Process.GetProcessesByName(ProcessName)
                    .FirstOrDefault(candidate => candidate.MainWindowHandle != IntPtr.Zero);
                if (process == null)
                {
                    return false;
                }
            }

            return true;
        }
        public override void NamePipeDispose()
        {
            // Each pipe is disposed and nulled separately, so a second call finds both null and
            // returns at once.
            if (WritePipe == null && ReadPipe == null) return;
            if (WritePipe != null)
            {
                WritePipe.Dispose();
                WritePipe = null;
            }
            if (ReadPipe != null)
            {
                ReadPipe.Dispose();
                ReadPipe = null;
            }
        }
    }
}
