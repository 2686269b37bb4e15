using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Models;
using DuplicateFileDeleter.Models.Scan;
using NLog;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using CYSAREX.Common.Type;
using CYSAREX.HttpDrive;
using CYSAREX.HttpDrive.Type;
using OperateType = DuplicateFileDeleter.Enums.DuplicateFile.OperateType;
using ScanType = DuplicateFileDeleter.Enums.DuplicateFile.ScanType;

namespace DuplicateFileDeleter.BLL.FileScan
{
    /// <summary>
    /// OneDrive驱动器扫描
    /// </summary>
    public class OneDriveScnner : FileScanner
    {
        #region 字段
        /// <summary>
        /// 文件操作对象字典: by the file's code (OneDrive's quickXorHash)
        /// </summary>
        protected ConcurrentDictionary<string, IScanFileInfo> _dictMD5Infos = new ConcurrentDictionary<string, IScanFileInfo>();
        #endregion
        #region 属性

        /// <summary>
        /// 文件操作类型
        /// </summary>
        public override OperateType OperateType { get; } = OperateType.OneDrive;

        /// <summary>
        /// 扫描方式
        /// </summary>
        public override ScanType ScanType { get; } = ScanType.OneDrive;

        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public OneDriveScnner() : base()
        {
        }
        #endregion

        #region 方法
        /// <summary>
        /// 遍历目标目录下的所有目录
        /// </summary>
        /// <param name="dirs">ids of the drive's folders ("root": the whole drive)</param>
        protected override void ScanFolders(List<string> dirs)
        {
            var drive = OneDriveWrapper.Instance;
            // The top folders are asked for first: a lost sign-in, a refused token or no connection
            // ends the scan with the folders reported.
            drive.GetDriveDireList("root", out CloudStateType state);
            if (state != CloudStateType.CloudLoginSuccess)
            {
                dirs.ForEach(ToUpdateErrorPath);
                return;
            }
            drive.AnalysisDriveFileInfoEventAction += AddScanFile;
            try
            {
                drive.StartScan(dirs.Select(id => new DriveDireInfo(id, id, true, "")).ToList());
            }
            finally
            {
                drive.AnalysisDriveFileInfoEventAction -= AddScanFile;
            }
        }


        /// <summary>
        /// 添加文件写入文件对象
        /// </summary>
        /// <param name="driveFiles"></param>
        private void AddScanFile(List<DriveFileInfo> driveFiles)
        {
            if (NeedStop)
            {
                OneDriveWrapper.Instance.StopScan();
                return;
            }
            var files = driveFiles.Select(file => (IScanFileInfo)new ScanFileInfo(file) { FeatureCode = DriveCode(file.Md5) }).ToList();
            AddCategoryCounts(files);
            AddOperateFiles(files);
        }

        /// <summary>
        /// 操作文件
        /// </summary>
        /// <param name="scanFile"></param>
        protected override void OperateFile(IScanFileInfo scanFile)
        {
            // Files of a code seen before go on to the groups.
            ToUpdateRepeatedFile(_dictMD5Infos, scanFile.FeatureCode.Code, scanFile);
        }


        /// <summary>
        /// 释放
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            _dictMD5Infos.Clear();
        }
        #endregion

    }

}
