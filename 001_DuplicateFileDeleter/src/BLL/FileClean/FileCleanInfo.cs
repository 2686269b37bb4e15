using DuplicateFileDeleter.Enums.DuplicateFile;

namespace DuplicateFileDeleter.BLL.FileClean
{
    /// <summary>
    /// One file handed to FileDeleter for removal.
    /// </summary>
    public class FileCleanInfo
    {
        public FileCleanInfo(string fileId, string fileName, string filePath, string fileSize, string fileMd5, string root, OperateType operateType)
        {
            FileId = fileId;
            FileName = fileName;
            FilePath = filePath;
            FileSize = fileSize;
            FileMd5 = fileMd5;
            Root = root;
            OperateType = operateType;
        }

        public string FileId { get; }

        public string FileName { get; }

        public string FilePath { get; }

        public string FileSize { get; }

        public string FileMd5 { get; }

        /// <summary>
        /// The partition (lower case), empty for a path with none.
        /// </summary>
        public string Root { get; }

        public OperateType OperateType { get; }
    }
}
