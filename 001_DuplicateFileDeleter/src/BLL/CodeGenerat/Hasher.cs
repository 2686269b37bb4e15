using System;
using System.IO;
using DuplicateFileDeleter.Models.Scan;

namespace DuplicateFileDeleter.BLL.CodeGenerat
{
    /// <summary>
    /// SHA1 hashes of byte blocks and of whole files.
    /// </summary>
    public static class Hasher
    {
        /// <summary>
        /// Block size in which whole files are read.
        /// </summary>
        private const int FileBlockLength = 1024 * 1024;

        public static string SHA1(byte[] buffer)
        {
            return BitConverter.ToString(SHA1Bytes(buffer)).Replace("-", string.Empty);
        }

        public static byte[] SHA1Bytes(byte[] buffer)
        {
            using (var sha1 = System.Security.Cryptography.SHA1.Create())
            {
                return sha1.ComputeHash(buffer);
            }
        }

        /// <summary>
        /// Reads the whole file block by block, hashes each block and hashes the block hashes in order.
        /// </summary>
        public static string CombineAndHashFileBlocks(IScanFileInfo fileInfo)
        {
            using (var combined = System.Security.Cryptography.SHA1.Create())
            using (var block = System.Security.Cryptography.SHA1.Create())
            using (var stream = new MStream(fileInfo.FullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, fileInfo.FileId))
            {
                var buffer = new byte[FileBlockLength];
                int read;
                while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    byte[] blockHash = block.ComputeHash(buffer, 0, read);
                    combined.TransformBlock(blockHash, 0, blockHash.Length, null, 0);
                }
                combined.TransformFinalBlock(new byte[0], 0, 0);
                return BitConverter.ToString(combined.Hash).Replace("-", string.Empty);
            }
        }
    }
}
