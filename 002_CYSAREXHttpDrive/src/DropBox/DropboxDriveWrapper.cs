/*
 * A single shared wrapper stands in front of the Dropbox HTTP client: it signs in and keeps the
 * account email, lists folders, opens, thumbnails and deletes files, and runs a folder scan.
 * StartScan clears both stop flags and fetches file info for each chosen folder, raising a
 * progress event after each folder and again at the end. StopScan sets both flags, so the loop
 * halts before its next folder. File batches reach subscribers through OnAnalysisFileInfoAction,
 * and every event is raised through TryInvoke.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using CYSAREX.Common.Type;
using CYSAREX.HttpDrive.Type;

namespace CYSAREX.HttpDrive.DropBox
{
    public class DropboxDriveWrapper
    {
        /// <summary>
        /// Created lazily by Instance, and the private constructor blocks any other instance.
        /// </summary>
        private static DropboxDriveWrapper _instance = null;
        private static object _instanceLock = new object();
        private DropboxDriveWrapper()
        {
           
        }

        public static DropboxDriveWrapper Instance
        {
            get
            {
                // Double-checked: the outer test skips the lock once the instance exists, and the
                // inner test under the lock keeps two threads that both saw null from each
                // creating one.
                if (_instance == null)
                {
                    lock (_instanceLock)
                    {
                        if (_instance == null)
                        {
                            _instance = new DropboxDriveWrapper();
                        }
                    }
                }
                return _instance;
            }
        }

        public event Action<List<DriveFileInfo>> AnalysisDriveFileInfoEventAction;
        /// <summary>
        /// Gets 0 after each folder and 1 when StartScan returns, including after a stop or an
        /// empty list.
        /// </summary>
        public event Action<int> ScanDriveStatesEventAction;
        string _userEmail;
        public string UserEmail
        {
            get => _userEmail; set
            {
                if (value != this._userEmail)
                {
                    this._userEmail = value;
                }
            }
        }

        /// <summary>
        /// StartScan reads this only before it starts each folder, so a folder already in progress
        /// is not cut short by this flag.
        /// </summary>
        public bool IsStop;

        public List<DriveDireInfo> GetDriveDireList(string folderPath, out CloudStateType type)
        {
            // An id or path of "root" in any case, such as "ROOT", is sent as the empty path.
            if (string.Compare(folderPath, "root", true) == 0)
                folderPath = "";

            return DropboxHttpClient.GetFolderInfo(folderPath, out type, false);

        }

        public bool LoginDropBox()
        {
            // On any status other than success this returns false and leaves UserEmail unchanged.
            if (CloudStateType.CloudLoginSuccess != DropboxHttpClient.DropBoxLogin())
                return false;

            var userInfo = DropboxHttpClient.GetUserInfo(false);
            // A null user record or a null email both give an empty string rather than null.
            if (userInfo?.email == null)
                this.UserEmail = "";
            else
                this.UserEmail = userInfo.email;

            return true;
        }

        public bool IsDriveAuth()
        {
            return DropboxHttpClient.IsAuth();
        }

        public void StartScan(List<DriveDireInfo> scanListFolder)
        {
            IsStop = false;
            // Without this reset, a scan after StopScan would break before its first folder.
            DropboxHttpClient.IsStopScan = false;

            foreach (var item in scanListFolder)
            {
                if (IsStop)
                    break;
                if (string.Compare(item.id, "root", true) == 0)
                    DropboxHttpClient.GetFileInfo("", false);
                else

                    DropboxHttpClient.GetFileInfo(item.id, false);
                TryInvoke(() => { ScanDriveStatesEventAction?.Invoke(0); });
            }
            TryInvoke(() => { ScanDriveStatesEventAction?.Invoke(1); });
        }

        public void StopScan()
        {
            IsStop = true;
            DropboxHttpClient.IsStopScan = true;
        }

        public string OpenFile(string filePath)
        {
            return DropboxHttpClient.GetFileOpenUri(filePath);
        }

        public byte[] GetThumbImg(string filePath)
        {
           return DropboxHttpClient.GetFileThumb(filePath);
        }

        public bool RemoveFile(string id, string filePath, bool isMoveToTrash)
        {
            // The flag is inverted: isMoveToTrash true passes false. The id is used, and filePath
            // is not.
            return DropboxHttpClient.IsDeleteFile(id, !isMoveToTrash);

        }

        internal void OnAnalysisFileInfoAction(List<DriveFileInfo> infos)
        {
            // A null or empty batch raises no event.
            if (infos == null || infos.Count == 0)
                return;

            TryInvoke(() => { AnalysisDriveFileInfoEventAction?.Invoke(infos); });

        }

        /// <summary>
        /// Handler exceptions are written to the console and swallowed, so a failing subscriber
        /// cannot end the scan loop or reach the caller.
        /// </summary>
        private static void TryInvoke(Action action)
        {
           
                try
                {
                    action.Invoke();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }
            
        }
    }
}
