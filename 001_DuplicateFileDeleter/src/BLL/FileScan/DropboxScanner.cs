using DuplicateFileDeleter.Common.GA;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Enums.PageToken;
using DuplicateFileDeleter.Models.Scan;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace DuplicateFileDeleter.BLL.FileScan
{
    /// <summary>
    /// Scanner for Dropbox-sourced files, registered as a Duplicate operation under the DropBox
    /// scan type.
    /// </summary>
    public class DropboxScanner : FileScanner
    {
        /// <summary>
        /// Concurrent so scan threads can add entries without an outer lock.
        /// </summary>
        protected ConcurrentDictionary<string, IScanFileInfo> _dictMD5Infos = new ConcurrentDictionary<string, IScanFileInfo>();

        public override OperateType OperateType => OperateType.Duplicate;

        public override ScanType ScanType => ScanType.DropBox;

        protected override void ScanFolders(List<string> dirs)
        {

        }

        private void AddDriveFiles(List<CYSAREX.HttpDrive.Type.DriveFileInfo> driveFiles)
        {
        }

        protected override void OperateFile(IScanFileInfo scanFile)
        {
            long size = scanFile.FileSize;
            // Acts only when the path is a compressed file and its size passes the delete-size
            // filter for FileExtent; any other file is ignored.
            if (FileExtensionEx.IsCompressFile(scanFile.FilePath) && FileSizeSetting.IsIncludeInDeleteFile(size, FileExtent))
            {
                ((IFileScanner)this).DeleteCompressFile(scanFile);
            }
        }


        public override void Dispose()
        {



            // Base cleanup runs last, after any subclass state is released.
            base.Dispose();
        }
    }
}
