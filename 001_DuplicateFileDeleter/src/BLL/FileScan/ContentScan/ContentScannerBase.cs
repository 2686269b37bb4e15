using DuplicateFileDeleter.BLL.CodeGenerat;
using DuplicateFileDeleter.BLL.Excute;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Models;
using DuplicateFileDeleter.Models.Scan;
using System.Collections.Concurrent;

namespace DuplicateFileDeleter.BLL.FileScan.ContentScan
{

    /// <summary>
    /// 内容比较方式 Scan
    /// </summary>
    public abstract class ContentScannerBase : FileOperatorBase<IScanFileInfo>
    {
        #region 字段

        /// <summary>
        /// 缓存文件对象
        /// </summary>
        protected ConcurrentDictionary<string, IScanFileInfo> _dictScanInfos;

        /// <summary>
        /// 代码生成器
        /// </summary>
        protected readonly CodeGenerater _codeGenerat = CodeGenerater.Instance;
        #endregion

        #region 属性
        /// <summary>
        /// 代码类型
        /// </summary>
        public virtual CodeType CodeType { get; }

        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public ContentScannerBase() : base()
        {
        }




        #endregion

        #region 方法

        /// <summary>
        /// 文件操作
        /// </summary>
        /// <param name="scanFile"></param>
        protected override void OperateFile(IScanFileInfo scanFile)
        {
        }

        /// <summary>
        /// 清空
        /// </summary>
        public override void Clear()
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
