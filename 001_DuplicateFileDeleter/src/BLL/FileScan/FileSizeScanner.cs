using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Models.Scan;
using System.Collections.Concurrent;
using ScanType = DuplicateFileDeleter.Enums.DuplicateFile.ScanType;

namespace DuplicateFileDeleter.BLL.FileScan
{

    /// <summary>
    /// 文件大小方式 Scan
    /// </summary>
    public class FileSizeScanner : FileScanner
    {
        #region 字段
        /// <summary>
        /// 缓存文件对象
        /// </summary>
        protected ConcurrentDictionary<ulong, IScanFileInfo> _dictScanInfos;

        #endregion
        #region 属性

        /// <summary>
        /// 扫描方式
        /// </summary>
        public override ScanType ScanType { get; } = ScanType.Content;

        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public FileSizeScanner() : base()
        {
            _dictScanInfos = new ConcurrentDictionary<ulong, IScanFileInfo>();
        }
        #endregion
        #region 方法
        /// <summary>
        /// 操作文件
        /// </summary>
        protected override void OperateFile(IScanFileInfo scanFile)
        {
            // Files of a size seen before go on to the content stage.
            ToUpdateRepeatedFile(_dictScanInfos, scanFile.Size, scanFile);
        }

        /// <summary>
        /// 清空
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            _dictScanInfos.Clear();
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            _dictScanInfos.Clear();
        }
        #endregion

    }

}
