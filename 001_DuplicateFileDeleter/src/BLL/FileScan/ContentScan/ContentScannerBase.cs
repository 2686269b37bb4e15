using DuplicateFileDeleter.BLL.CodeGenerat;
using DuplicateFileDeleter.BLL.Excute;
using DuplicateFileDeleter.BLL.Factory;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Models;
using DuplicateFileDeleter.Models.Scan;
using System.Collections.Concurrent;
using CodeType = DuplicateFileDeleter.Enums.DuplicateFile.CodeType;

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
        /// 代码生成器 (the one registered for CodeType)
        /// </summary>
        protected readonly CodeGenerater _codeGenerat;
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
            _dictScanInfos = new ConcurrentDictionary<string, IScanFileInfo>();
            _codeGenerat = CodeGeneraterFactory.Create(CodeType);
        }




        #endregion

        #region 方法

        /// <summary>
        /// 文件操作
        /// </summary>
        /// <param name="scanFile"></param>
        protected override void OperateFile(IScanFileInfo scanFile)
        {
            // Files whose code another file had go on to the next stage.
            scanFile.FeatureCode = _codeGenerat.Generate(scanFile);
            ToUpdateRepeatedFile(_dictScanInfos, scanFile.FeatureCode.Code, scanFile);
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
