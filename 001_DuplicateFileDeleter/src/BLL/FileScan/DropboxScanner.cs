using DuplicateFileDeleter.Common.GA;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Enums.PageToken;
using DuplicateFileDeleter.Models.Scan;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using CYSAREX.Common.Type;
using CYSAREX.HttpDrive.DropBox;
using CYSAREX.HttpDrive.Type;
using DuplicateFileDeleter.Models;
using OperateType = DuplicateFileDeleter.Enums.DuplicateFile.OperateType;
using ScanType = DuplicateFileDeleter.Enums.DuplicateFile.ScanType;

namespace DuplicateFileDeleter.BLL.FileScan
{
    /// <summary>
    /// Scanner for Dropbox-sourced files, registered under the Dropbox scan type: files of an equal
    /// content_hash form a group.
    /// </summary>
    public class DropboxScanner : FileScanner
    {
        /// <summary>
        /// By the file's code (Dropbox's content_hash). Concurrent so scan threads can add entries
        /// without an outer lock.
        /// </summary>
        protected ConcurrentDictionary<string, IScanFileInfo> _dictMD5Infos = new ConcurrentDictionary<string, IScanFileInfo>();

        public override OperateType OperateType => OperateType.Dropbox;

        public override ScanType ScanType => ScanType.Dropbox;

        /// <param name="dirs">ids of the drive's folders ("root": the whole drive)</param>
        protected override void ScanFolders(List<string> dirs)
        {
            var drive = DropboxDriveWrapper.Instance;
            // The top folders are asked for first: a lost sign-in, a refused token or no connection
            // ends the scan with the folders reported.
            drive.GetDriveDireList("root", out CloudStateType state);
            if (state != CloudStateType.CloudLoginSuccess)
            {
                dirs.ForEach(ToUpdateErrorPath);
                return;
            }
            drive.AnalysisDriveFileInfoEventAction += AddDriveFiles;
            try
            {
                drive.StartScan(dirs.Select(id => new DriveDireInfo(id, id, true, "")).ToList());
            }
            finally
            {
                drive.AnalysisDriveFileInfoEventAction -= AddDriveFiles;
            }
        }

        private void AddDriveFiles(List<CYSAREX.HttpDrive.Type.DriveFileInfo> driveFiles)
        {
            if (NeedStop)
            {
                DropboxDriveWrapper.Instance.StopScan();
                return;
            }
            var files = driveFiles.Where(file => !string.IsNullOrEmpty(file.Md5)).Select(file => (IScanFileInfo)new ScanFileInfo(file) { FeatureCode = DriveCode(file.Md5) }).ToList();
            AddCategoryCounts(files);
            AddOperateFiles(files);
        }

        protected override void OperateFile(IScanFileInfo scanFile)
        {
            // Files of a code seen before go on to the groups.
            ToUpdateRepeatedFile(_dictMD5Infos, scanFile.FeatureCode.Code, scanFile);
        }


        public override void Dispose()
        {
            _dictMD5Infos.Clear();
            // Base cleanup runs last, after any subclass state is released.
            base.Dispose();
        }
    }
}
