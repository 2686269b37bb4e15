/*
 * Keeps session-level values in one shared object built by the static constructor and returned by
 * Instance: two Google Drive folder lists, a user email, two flags and the last path mode.
 * Properties pass values through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using DuplicateFileDeleter.Common;
using DuplicateFileDeleter.Enums.PageToken;
using DuplicateFileDeleter.Models.GoogleDrive;

namespace DuplicateFileDeleter.BLL.Config
{
    [Serializable]
    public class TempConfig : IConfig
    {
        [XmlIgnore]
        private static readonly TempConfig instance;

        /// <summary>
        /// Both folder lists start as null, so code must assign a list before adding to it.
        /// </summary>
        private List<GoogleDriveFolder> googleDriveFolders;

        private List<GoogleDriveFolder> googleDriveScanFolders;

        private bool isChangeUser;

        private string userEmail;

        private bool isMonitorView;

        private PathChoicePageToken pathChoicePageToken;

        [XmlIgnore]
        public static TempConfig Instance
        {
            get { return instance; }
        }

        static TempConfig()
        {
            instance = new TempConfig();
        }

        /// <summary>
        /// Needed for XmlSerializer; it makes a separate object unrelated to Instance.
        /// </summary>
        public TempConfig()
        {
        }

        /// <summary>
        /// The getter hands back the stored list itself, so changes a caller makes to it are seen
        /// by every other reader of Instance.
        /// </summary>
        public List<GoogleDriveFolder> GoogleDriveFolders
        {
            get { return googleDriveFolders; }
            set { googleDriveFolders = value; }
        }

        public List<GoogleDriveFolder> GoogleDriveScanFolders
        {
            get { return googleDriveScanFolders; }
            set { googleDriveScanFolders = value; }
        }

        public bool IsChangeUser
        {
            get { return isChangeUser; }
            set { isChangeUser = value; }
        }

        public string UserEmail
        {
            get { return userEmail; }
            set { userEmail = value; }
        }

        public bool IsMonitorView
        {
            get { return isMonitorView; }
            set { isMonitorView = value; }
        }

        /// <summary>
        /// The path mode the scan settings chose last.
        /// </summary>
        public PathChoicePageToken PathChoicePageToken
        {
            get { return pathChoicePageToken; }
            set { pathChoicePageToken = value; }
        }
    }
}
