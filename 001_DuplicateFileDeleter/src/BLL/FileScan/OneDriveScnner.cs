using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Models;
using DuplicateFileDeleter.Models.Scan;
using NLog;
using System.Collections.Concurrent;
using System.Collections.Generic;
using CYSAREX.HttpDrive.Type;

namespace DuplicateFileDeleter.BLL.FileScan
{
    /// <summary>
    /// OneDrive驱动器扫描
    /// </summary>
    public class OneDriveScnner : FileScanner
    {
        #region 字段
        /// <summary>
        /// 文件操作对象字典
        /// </summary>
        protected ConcurrentDictionary<string, IScanFileInfo> _dictMD5Infos;
        #endregion
        #region 属性

        /// <summary>
        /// 文件操作类型
        /// </summary>
        public override OperateType OperateType { get; } = OperateType.Cloude;

        /// <summary>
        /// 扫描方式
        /// </summary>
        public override ScanType ScanType { get; } = ScanType.OneDriverCloud;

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
        /// <param name="dirs"></param>
        protected override void ScanFolders(List<string> dirs)
        {

        }


        /// <summary>
        /// 添加文件写入文件对象
        /// </summary>
        /// <param name="scaFiles"></param>
        private void AddScanFile(List<DriveFileInfo> scaFiles)
        {
        }

        /// <summary>
        /// 操作文件
        /// </summary>
        /// <param name="scanFile"></param>
        protected override void OperateFile(IScanFileInfo scanFile)
        {
        }


        /// <summary>
        /// 释放
        /// </summary>
        public override void Dispose()
        {
        }
        #endregion

    }

}
