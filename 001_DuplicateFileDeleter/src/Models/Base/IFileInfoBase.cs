/*
 * Common file record holding a path, a status, a byte size as ulong and a string identifier.
 */
using DuplicateFileDeleter.Enums.DuplicateFile;

namespace DuplicateFileDeleter.Models.Base
{
    public interface IFileInfoBase
    {
        string FullPath { get; set; }

        FileStatus FileStatus { get; set; }

        ulong Size { get; set; }

        string FileId { get; set; }
    }
}
