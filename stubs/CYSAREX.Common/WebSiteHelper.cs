// Stand-in for the outside library CYSAREX.Common: opens a web address in the user's default browser.
using System;
using System.Diagnostics;

namespace CYSAREX.Common.Helper
{
    public static class WebSiteHelper
    {
        /// <summary>
        /// When set, OpenWebSite hands the address to it instead of the shell's browser: a host
        /// with no desktop browser (a headless run, a test) does the browser's part itself, for
        /// example by requesting the address and following its redirects.
        /// </summary>
        public static Action<string> Browser { get; set; }

        /// <summary>
        /// Opens url in the default browser through the shell. A failure (no browser, bad url) is
        /// written to the console and not thrown, so the caller's sign-in wait simply times out.
        /// </summary>
        public static void OpenWebSite(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                return;
            }
            try
            {
                if (Browser != null)
                {
                    Browser(url);
                    return;
                }
                using (Process.Start(new ProcessStartInfo(url) { UseShellExecute = true }))
                {
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("OpenWebSite failed: " + ex.Message);
            }
        }
    }
}
