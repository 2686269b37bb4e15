/*
 * Finds, brings forward or kills processes that share a name. The usual flow is to call
 * RunningInstance, then pass any non-null result to HandleRunningInstance.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace DuplicateFileDeleter.Helper
{
    public static class MultProcessHelper
    {
        [DllImport("User32.dll", EntryPoint = "ShowWindowAsync")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);
		[DllImport("User32.dll", EntryPoint = "SetForegroundWindow")]
		private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Matches on process name only, so any other process with the same executable name counts.
        /// Returns the first one found that is not this process, or null if there is none.
        /// </summary>
        public static Process RunningInstance()
        {
            Process currentProcess = Process.GetCurrentProcess();
            Process[] processesByName = Process.GetProcessesByName(currentProcess.ProcessName);
            foreach (Process item in processesByName)
            {
                if (item.Id != currentProcess.Id)
                {
                    return item;
                }
            }
            return null;
        }

        public static void KillProcess(string name)
        {
            // Kills every process with this name, and that includes the calling process if its
            // name matches.
            foreach (Process item in Process.GetProcessesByName(name))
            {
                item.Kill();
            }
        }

        public static bool HandleRunningInstance(Process instance)
        {
            // The value 1 is the Win32 code for showing the window normally, which restores it if
            // it was minimized. The window is restored before it is brought to the front.
            MultProcessHelper.ShowWindowAsync(instance.MainWindowHandle, 1);
            // The result reports only whether the window came to the foreground. The result of the
            // restore call is ignored.
            return SetForegroundWindow(instance.MainWindowHandle);
        }
    }
}
