using DuplicateFileDeleter.Models.Scan;

namespace DuplicateFileDeleter.BLL.CodeGenerat
{
    /// <summary>
    /// The file hash of the low code: the whole content for files up to CodeGenerater.MinWholeFileLength,
    /// for larger ones only the length (their sampled blocks and the whole-file stage decide).
    /// </summary>
    public static class GeneratWholeCode
    {
        public static string GenerateWholeFileCode(IScanFileInfo fileInfo)
        {
            return fileInfo.Size <= CodeGenerater.MinWholeFileLength
                ? Hasher.CombineAndHashFileBlocks(fileInfo)
                : fileInfo.Size.ToString();
        }
    }
}
