using System.IO;

namespace DuplicateFileDeleter.BLL.CodeGenerat
{
    /// <summary>
    /// A read stream over a scanned file that remembers the file's id.
    /// </summary>
    public class MStream : FileStream
    {
        public MStream(string path, FileMode mode, FileAccess access, FileShare share, string fileId)
            : base(path, mode, access, share)
        {
            FileId = fileId;
        }

        public string FileId { get; }
    }
}
