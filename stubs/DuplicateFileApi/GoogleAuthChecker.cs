// Stand-in for the outside DuplicateFileApi.GoogleAuthChecker: the program's one Google Drive sign-in, checked or started on request.
using System.Threading.Tasks;
using DuplicateFileApi.Client;

namespace DuplicateFileApi
{
    public static class GoogleAuthChecker
    {
        private static readonly object Lock = new object();
        private static Task<bool> _check;

        /// <summary>The Google Drive account the program works on.</summary>
        public static GoogleDriveClient Client { get; } = new GoogleDriveClient();

        /// <summary>
        /// True when Client's token works, else after a new sign-in in the browser has succeeded.
        /// While one check runs, every caller gets that same task.
        /// </summary>
        public static Task<bool> CheckAccessTokenAsync()
        {
            lock (Lock)
            {
                if (_check == null || _check.IsCompleted)
                {
                    _check = Task.Run(() => Client.IsAuth() || Client.SignIn());
                }
                return _check;
            }
        }
    }
}
