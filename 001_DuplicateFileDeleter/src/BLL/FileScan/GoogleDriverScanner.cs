using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Models.Scan;
using NLog;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using DuplicateFileApi;
using DuplicateFileDeleter.Models;
using TS.GoogleDrive.Model;
using OperateType = DuplicateFileDeleter.Enums.DuplicateFile.OperateType;
using ScanType = DuplicateFileDeleter.Enums.DuplicateFile.ScanType;

namespace DuplicateFileDeleter.BLL.FileScan
{
    /// <summary>
    /// 谷歌驱动器扫描
    /// </summary>
    public class GoogleDriverScanner : FileScanner
    {
        #region 字段
        /// <summary>
        /// 文件操作对象字典: by the file's code (Google's md5Checksum)
        /// </summary>
        protected ConcurrentDictionary<string, IScanFileInfo> _dictMD5Infos = new ConcurrentDictionary<string, IScanFileInfo>();
        #endregion
        #region 属性

        /// <summary>
        /// 文件操作类型
        /// </summary>
        public override OperateType OperateType { get; } = OperateType.GoogleDriver;

        /// <summary>
        /// 扫描方式
        /// </summary>
        public override ScanType ScanType { get; } = ScanType.GoogleDriver;

        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public GoogleDriverScanner() : base()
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
            var client = GoogleAuthChecker.Client;
            // Every folder of the drive, for the sub-folders and the paths; a lost sign-in, a
            // refused token or no connection ends the scan with the folders reported.
            var folders = client.GetFolders();
            if (folders == null)
            {
                dirs.ForEach(ToUpdateErrorPath);
                return;
            }
            var byId = folders.GroupBy(folder => folder.Id).ToDictionary(same => same.Key, same => same.First());
            // A folder whose parent is no listed folder sits at the top ("root").
            var children = folders.ToLookup(folder => folder.ParentId != null && byId.ContainsKey(folder.ParentId) ? folder.ParentId : "root");
            var pending = new Stack<string>(dirs);
            var seen = new HashSet<string>();
            while (pending.Count > 0 && !NeedStop)
            {
                var id = pending.Pop();
                if (!seen.Add(id))
                    continue;
                foreach (var child in children[id])
                    pending.Push(child.Id);
                var path = PathOf(id, byId);
                if (!client.GetChildren(id, page => AddScanFile(page.Where(file => !file.IsFolder).Select(file => { file.FullPath = path + "/" + file.Name; return file; }).ToList())))
                    ToUpdateErrorPath(path);
            }
        }

        /// <summary>
        /// A folder's path from the top of the drive ("My Drive/a/b").
        /// </summary>
        private static string PathOf(string id, Dictionary<string, GoogleDriveFile> byId)
        {
            return byId.TryGetValue(id, out var folder) ? PathOf(folder.ParentId ?? "root", byId) + "/" + folder.Name : "My Drive";
        }


        /// <summary>
        /// 添加文件写入文件对象
        /// </summary>
        /// <param name="driveFiles"></param>
        private void AddScanFile(List<GoogleDriveFile> driveFiles)
        {
            var files = driveFiles.Where(file => !string.IsNullOrEmpty(file.Md5Checksum)).Select(file => (IScanFileInfo)new ScanFileInfo(file) { FeatureCode = DriveCode(file.Md5Checksum) }).ToList();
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
