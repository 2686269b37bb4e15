using System.Collections.Generic;
using CYSAREX.HttpDrive;
using CYSAREX.HttpDrive.DropBox;
using DuplicateFileApi;
using DuplicateFileDeleter.Enums.Base;
using ScanType = DuplicateFileDeleter.Enums.DuplicateFile.ScanType;

namespace DuplicateFileDeleter.Service
{
    /// <summary>
    /// What the cloud path page hands the scan page: the drive picked and the folders to search on it.
    /// </summary>
    public class RunningState
    {
        public WebSelectType WebDiskType { get; set; }

        /// <summary>
        /// Ids of the drive's folders to search; "root" is the whole drive.
        /// </summary>
        public List<string> Folders { get; set; } = new List<string> { "root" };

        /// <summary>
        /// The scan type of the drive's scanner.
        /// </summary>
        public ScanType ScanType
        {
            get
            {
                return WebDiskType == WebSelectType.Dropbox ? ScanType.Dropbox
                    : WebDiskType == WebSelectType.GoogleDrive ? ScanType.GoogleDriver : ScanType.OneDrive;
            }
        }

        /// <summary>
        /// Signs in to the drive in the browser (Google Drive: unless its token still works); blocks
        /// until the browser comes back or the sign-in times out.
        /// </summary>
        public bool SignIn()
        {
            switch (WebDiskType)
            {
                case WebSelectType.Dropbox:
                    return DropboxDriveWrapper.Instance.LoginDropBox();
                case WebSelectType.GoogleDrive:
                    return GoogleAuthChecker.CheckAccessTokenAsync().Result;
                default:
                    return OneDriveWrapper.Instance.LoginOneDrive();
            }
        }
    }
}
