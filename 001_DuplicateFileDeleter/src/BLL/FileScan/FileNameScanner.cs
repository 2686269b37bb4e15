using DuplicateFileDeleter.Common.GA;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Models.Scan;
using System.Collections.Concurrent;
using System.Collections.Generic;
using OperateType = DuplicateFileDeleter.Enums.DuplicateFile.OperateType;
using ScanType = DuplicateFileDeleter.Enums.DuplicateFile.ScanType;

namespace DuplicateFileDeleter.BLL.FileScan
{
    /// <summary>
    /// Treats files that share a file name (in any letter case) as duplicates: they go on to the
    /// results as one group per name.
    /// </summary>
    public class FileNameScanner : FileScanner
    {
        /// <summary>
        /// Keyed by file name only, not by path, so files with the same name in different folders
        /// collide; letter case is ignored, as for the folders. Concurrent because OperateFile may
        /// run from several scan threads.
        /// </summary>
        protected ConcurrentDictionary<string, IScanFileInfo> _dictScanInfos = new ConcurrentDictionary<string, IScanFileInfo>(System.StringComparer.OrdinalIgnoreCase);

        public override ScanType ScanType => ScanType.FileName;

        public override OperateType OperateType => OperateType.FileName;


        protected override void OperateFile(IScanFileInfo scanFile)
        {
            IScanFileInfo file = null;
            // The first file seen with a given name is stored and nothing more is done.
            if (_dictScanInfos.TryAdd(scanFile.FileName, scanFile))
            {
                return;
            }
            else
            {
                // The lookup can fail if another thread removed the entry between TryAdd and this
                // call; in that case the file is skipped.
                if(_dictScanInfos.TryGetValue(scanFile.FileName,out file))
                {
                    ///存在的文件属性替换为后一个文件的属性。
                    scanFile.IsExistFile = true;

                  // The base hands both same-named files on and returns the entry that replaces the
                  // stored one; null means no replacement entry.
                  var redundantInfo= DeleteFileWhenFileNameEqualBase(scanFile, file);

                    if (redundantInfo != null)
                    {
                        // Replaces the entry only if it still holds the file read above. If
                        // another thread changed it meanwhile, this update is dropped rather than
                        // overwriting that change.
                        _dictScanInfos.TryUpdate(scanFile.FileName, redundantInfo, file);
                    }
                }
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
