// Stand-in for the outside DuplicateFileApi.Process (locked-file helpers of the vendor engine).
using System;
using System.Diagnostics;
using System.IO;

namespace DuplicateFileApi
{
    public static class Process
    {
        /// <summary>
        /// Runs the handle tool to close the handles other processes hold on the files; false when the
        /// tool is missing or fails.
        /// </summary>
        public static bool KillProcessUsingFiles(string handleExe, string[] files)
        {
            if (!File.Exists(handleExe)) return false;
            try
            {
                foreach (var file in files)
                {
                    using (var p = System.Diagnostics.Process.Start(new ProcessStartInfo(handleExe, "-accepteula -nobanner \"" + file + "\"")
                    { UseShellExecute = false, CreateNoWindow = true }))
                    {
                        p?.WaitForExit(10000);
                        if (p == null || p.ExitCode != 0) return false;
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Renames a file no other process holds open to a fresh name beside it, so it can be removed
        /// under that name; false (and no new name) when it is held open or missing.
        /// </summary>
        public static bool HoldFileToDelete(string path, out string newFileName)
        {
            newFileName = null;
            try
            {
                using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
                var target = path + "." + Guid.NewGuid().ToString("N") + ".del";
                File.Move(path, target);
                newFileName = target;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
