using DuplicateFileDeleter.Enums.DuplicateFile;

namespace DuplicateFileDeleter.BLL.FileScan.ContentScan
{

    /// <summary>
    /// MD5内容比较方式 Scan
    /// </summary>
    public class MD5ContentScanner : ContentScannerBase
    {
        #region 属性
        /// <summary>
        /// 代码类型
        /// </summary>
        public override CodeType CodeType { get; } = CodeType.WholeFile;

        /// <summary>
        /// 文件操作类型
        /// </summary>
        public override OperateType OperateType { get; } = OperateType.WholeFile;
        #endregion
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public MD5ContentScanner() : base()
        {
        }
        #endregion
    }

}
