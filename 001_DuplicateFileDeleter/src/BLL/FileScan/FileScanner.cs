using DuplicateFileDeleter.BLL.Excute;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Models;
using DuplicateFileDeleter.Models.Scan;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;

namespace DuplicateFileDeleter.BLL.FileScan
{
    /// <summary>
    /// 文件Scanner
    /// </summary>
    public abstract class FileScanner : FileOperatorBase<IScanFileInfo>
    {
        #region 字段

        /// <summary>
        /// Keyed by folder path with an ordinal case-insensitive comparer, so two paths that differ
        /// only in letter case count as one folder and keep a single entry. The concurrent
        /// dictionary lets several scanning threads add and look up folders without an outside
        /// lock.
        /// </summary>
        protected ConcurrentDictionary<string, bool> _cacheFolders = new ConcurrentDictionary<string, bool>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Unlike the concurrent caches beside it, this is a plain list, so any adds from more than
        /// one thread at once need their own lock around them.
        /// </summary>
        public List<string> _errorFolders = new List<string>();

        /// <summary>
        /// 缓存文件对象
        /// </summary>
        protected ConcurrentBag<IScanFileInfo> _cacheFiles = new ConcurrentBag<IScanFileInfo>();
        #endregion

        #region 属性

        /// <summary>
        /// 扫描方式
        /// </summary>
        public virtual ScanType ScanType { get; }

        /// <summary>
        /// 文件操作类型
        /// </summary>
        public override OperateType OperateType { get; }

        /// <summary>
        /// 查找耗时计数
        /// </summary>
        protected Stopwatch _stopwatch;

        #endregion
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        protected FileScanner() : base()
        {
        }

        /// <summary>
        /// 启动后
        /// </summary>
        protected override void AfterStart()
        {
        }

        /// <summary>
        /// 目标目录列表
        /// </summary>
        public virtual List<string> TargetDirs { get; set; }
        #endregion


        #region 方法
        /// <summary>
        /// 遍历目标目录
        /// </summary>
        protected void ScanTargetDirs()
        {
           
        }

        /// <summary>
        /// 遍历目标目录下的所有目录
        /// </summary>
        /// <param name="dirs"></param>

        protected virtual void ScanFolders(List<string> dirs)
        {
        }

        /// <summary>
        /// 查找重复文件
        /// </summary>
        protected void ScanFolder(string folderPath)
        {
        }

        /// <summary>
        /// 完成准备
        /// </summary>
        /// <param name="path"></param>
        private void OnEndPrepare(string path)
        {

        }



        /// <summary>
        /// 开始准备
        /// </summary>
        /// <param name="path"></param>
        private void OnStartPrepare(string path)
        {

        }



        /// <summary>
        /// 检查是否可枚举
        /// </summary>
        /// <param name="path"></param>
        private bool CanEnumerate(string path)
        {
            return true;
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
        #region 事件

        /// <summary>
        /// 准备完成
        /// </summary>
        private void FileOperator_FilesOperated()
        {
        }


        /// <summary>
        /// 任务完成
        /// </summary>
        /// <param name="obj"></param>
        private void OperatorTask_Completed(Task obj)
        {
        }
        #endregion

    }
}
