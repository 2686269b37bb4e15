using DuplicateFileDeleter.Enums.Base;
using DuplicateFileDeleter.Helper;
using DuplicateFileDeleter.Models.Base;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace DuplicateFileDeleter.BLL.FileClean
{
    /// <summary>
    /// Removes the files the cleaners hand it: deletes them, or moves them to the recycle bin
    /// through the Windows shell.
    /// </summary>
    public class FileDeleter
    {
        private static readonly Lazy<IDictionary<string, Partition>> _partitions = new Lazy<IDictionary<string, Partition>>(
            () => DriveInfo.GetDrives().GroupBy(d => d.Name.ToLower()).ToDictionary(g => g.Key, g => new Partition(g.First())));

        /// <summary>
        /// The partitions of this machine by their lower-cased name, the root GetFileRoot gives.
        /// </summary>
        public static IDictionary<string, Partition> Partitions => _partitions.Value;

        public static FileDeleter Instance { get; } = new FileDeleter();

        /// <summary>
        /// Deletes the file, or the folder with all it holds, for good (FileDelete's CleanType.Delete
        /// is the one that comes here). Hold when it is gone already or cannot be deleted (in use,
        /// access denied). isReged false asks for a record of the removal (the cleaners all pass
        /// false); no record is kept here.
        /// </summary>
        public FileOperationHelper.OperationResult Clean<T>(T fileInfo, CleanType cleanType, bool isReged) where T : class, IFileInfoBase
        {
            var result = new FileOperationHelper.OperationResult { Result = FileOperationResultType.Hold };
            var isFolder = Directory.Exists(fileInfo.FullPath);
            if (!isFolder && !File.Exists(fileInfo.FullPath))
                return result;
            try
            {
                if (isFolder)
                    Directory.Delete(fileInfo.FullPath, true);
                else
                    File.Delete(fileInfo.FullPath);
                result.Result = FileOperationResultType.Sucess;
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            return result;
        }

        /// <summary>
        /// Moves the file to the recycle bin of its partition; a full bin keeps it (Hold).
        /// </summary>
        public FileOperationHelper.OperationResult MoveToRecyleBin(FileCleanInfo file)
        {
            return new FileOperationHelper().MoveToRecyleBin(file.Root, file.FilePath, DriveType.Unknown, string.Empty);
        }

        /// <summary>
        /// A partition as the cleaners look it up.
        /// </summary>
        public class Partition
        {
            private readonly DriveInfo _drive;

            public Partition(DriveInfo drive)
            {
                _drive = drive;
                PartitionName = drive.Name;
                DriverType = drive.DriveType;
            }

            public string PartitionName { get; }

            public DriveType DriverType { get; }

            /// <summary>
            /// The free (X) and total (Y) bytes of the partition; empty when it cannot be read.
            /// </summary>
            public PointF EmptyRootSize(string root)
            {
                try
                {
                    return _drive.IsReady ? new PointF(_drive.AvailableFreeSpace, _drive.TotalSize) : PointF.Empty;
                }
                catch (IOException)
                {
                    return PointF.Empty;
                }
                catch (UnauthorizedAccessException)
                {
                    return PointF.Empty;
                }
            }
        }
    }

    /// <summary>
    /// The partition and path of a file as the cleaners use them.
    /// </summary>
    public static class FileCleanEx
    {
        /// <summary>
        /// The lower-cased root of the file's path (its key in FileDeleter.Partitions); empty for a
        /// path with none.
        /// </summary>
        public static string GetFileRoot(this IFileInfoBase fileInfo)
        {
            return (Path.GetPathRoot(fileInfo.FullPath) ?? string.Empty).ToLower();
        }

        /// <summary>
        /// The file's full path, as the shell takes it (a folder without the trailing separator the
        /// disk scan gives it).
        /// </summary>
        public static string GetLongPath(this IFileInfoBase fileInfo)
        {
            return Path.GetFullPath(fileInfo.FullPath).TrimEnd(Path.DirectorySeparatorChar);
        }
    }
}
