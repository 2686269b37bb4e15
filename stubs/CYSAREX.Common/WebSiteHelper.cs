// Stand-in for the outside library CYSAREX.Common: opens a web address in the user's default browser.
using System;
using System.Diagnostics;

namespace CYSAREX.Common.Helper
{
    public static class WebSiteHelper
    {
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
