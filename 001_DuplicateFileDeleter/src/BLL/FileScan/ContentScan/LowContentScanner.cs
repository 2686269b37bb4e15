using DuplicateFileDeleter.Enums.DuplicateFile;

namespace DuplicateFileDeleter.BLL.FileScan.ContentScan
{

    /// <summary>
    /// 低配置比较方式 Scan
    /// </summary>
    public class LowContentScanner : ContentScannerBase
    {
        #region 属性
        /// <summary>
        /// 代码类型
        /// </summary>
        public override CodeType CodeType { get; } = CodeType.Low;

        /// <summary>
        /// 文件操作类型
        /// </summary>
        public override OperateType OperateType { get; } = OperateType.Low;
        #endregion
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public LowContentScanner() : base()
        {
        }
        #endregion

    }
}
