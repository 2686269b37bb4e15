using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DuplicateFileDeleter.Models.GoogleDrive;

namespace DuplicateFileDeleter.Helper
{
    public class PathTidyHelper
    {
        #region Methods

        /// <summary>
        ///     过滤路径
        /// </summary>
        /// <param name="scanPath"></param>
        /// <returns></returns>
        public static List<string> FilterPath(List<string> scanPath)
        {
            // Shorter paths come first so a parent is always kept before any of its children.
            if (scanPath.Count > 0)
            {
                //长度排序
                scanPath = scanPath.OrderBy(s => s.Length).ToList();
            }

            var listResult = new List<string>();

            foreach (var path in scanPath)
            {
                // A path is dropped when it is a kept path or lies inside one, so "C:\Data\Sub" is
                // dropped after "C:\Data" but "C:\Data2" is kept; the compare follows the current
                // culture.
                if (listResult.Any(s => IsSameOrInside(path, s, StringComparison.CurrentCulture))) continue;

                //不被已添加的路径包含，则添加
                listResult.Add(path);
            }

            return listResult;
        }
        
        /// <summary>
        ///     移除google每日路径包含关系
        /// </summary>
        public static List<GoogleDriveFolder> FilterGooglePath(List<GoogleDriveFolder> scanPath)
        {
            //下载的文件夹列表
            var listResult = scanPath.Select(s => s.Name).ToList();

            //扫描下载顶级文件夹
            var oneLevelDir = new List<string>();
            // As in FilterPath, shorter names come first so a parent is kept before its children.
            foreach (var name in listResult.OrderBy(s => s.Length))
            {
                // Names are compared ordinally, so case and culture do not affect the match.
                if (oneLevelDir.Any(s => IsSameOrInside(name, s, StringComparison.Ordinal))) continue;

                oneLevelDir.Add(name);
            }

            //筛选需要扫描的
            return scanPath.Where(s => oneLevelDir.Any(name => name == s.Name)).ToList();
        }

        /// <summary>
        ///     获取google文件
        /// </summary>
        public static List<GoogleDriveFolder> GetSelectedFolderInfos(
            List<GoogleDriveFolder> folders)
        {
            var selectInfos = new List<GoogleDriveFolder>();
            
            GetSelectFolderInfos(folders, selectInfos);

            return selectInfos;
        }

        private static void GetSelectFolderInfos(
            List<GoogleDriveFolder> folder,
            List<GoogleDriveFolder> selectList)
        {
            foreach (var f in folder)
            {
                // Only the folders whose check box is ticked (IsSelected) are added.
                if (f is GoogleDriveFolder googleDriveFolder)
                {
                    if (googleDriveFolder.IsSelected)
                    {
                        selectList.Add(googleDriveFolder);
                    }
                }
            }
        }

        /// <summary>
        ///     移除回收站的文件夹
        /// </summary>
        public static List<string> GetRecycleBin(List<string> scanFolder)
        {
            var path = new List<string>();
            // Shorter paths come first, so a path is dropped when it is or lies inside another.
            foreach (var folder in scanFolder.OrderBy(s => s.Length))
            {
                if (path.Any(s => IsSameOrInside(folder, s, StringComparison.CurrentCulture))) continue;

                path.Add(folder);
            }

            return path;
        }

        /// <summary>
        ///     Whether path is folder itself or lies inside it (the match ends at a separator).
        /// </summary>
        private static bool IsSameOrInside(string path, string folder, StringComparison comparison)
        {
            // A root such as "C:\" loses its end separator so the test below finds one at the cut.
            folder = folder.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            return path.StartsWith(folder, comparison) && (path.Length == folder.Length
                || path[folder.Length] == Path.DirectorySeparatorChar || path[folder.Length] == Path.AltDirectorySeparatorChar);
        }

        #endregion
    }
}
