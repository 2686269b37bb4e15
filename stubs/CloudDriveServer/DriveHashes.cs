// Stand-in part of the cloud drive server: the content hashes OneDrive (quickXorHash), Dropbox (content_hash) and Google Drive (md5Checksum) report for a file.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace CloudDriveServer
{
    internal static class DriveHashes
    {
        /// <summary>
        /// OneDrive's quickXorHash, base64: the bytes are XORed into a 160-bit ring, each byte
        /// 11 bits after the one before, and the file length is XORed into the last 8 bytes.
        /// </summary>
        public static string QuickXorHash(string file)
        {
            const int Width = 160;
            ulong[] cells = new ulong[3];
            byte[] data = File.ReadAllBytes(file);
            for (long i = 0; i < data.Length; i++)
            {
                int bit = (int)(i * 11 % Width);
                int cell = bit / 64;
                int offset = bit % 64;
                int cellBits = cell == 2 ? 32 : 64;
                cells[cell] ^= (ulong)data[i] << offset;
                if (offset > cellBits - 8)
                {
                    // The byte runs over the cell's end into the start of the next (the last
                    // cell wraps to the first).
                    cells[cell == 2 ? 0 : cell + 1] ^= (ulong)data[i] >> (cellBits - offset);
                }
            }
            byte[] hash = new byte[20];
            Buffer.BlockCopy(BitConverter.GetBytes(cells[0]), 0, hash, 0, 8);
            Buffer.BlockCopy(BitConverter.GetBytes(cells[1]), 0, hash, 8, 8);
            Buffer.BlockCopy(BitConverter.GetBytes(cells[2]), 0, hash, 16, 4);
            byte[] length = BitConverter.GetBytes((long)data.Length);
            for (int i = 0; i < 8; i++)
            {
                hash[12 + i] ^= length[i];
            }
            return Convert.ToBase64String(hash);
        }

        /// <summary>Dropbox's content_hash: SHA-256 over the SHA-256 of each 4 MiB block, in hex.</summary>
        public static string DropboxContentHash(string file)
        {
            using (SHA256 outer = SHA256.Create())
            using (SHA256 block = SHA256.Create())
            using (FileStream stream = File.OpenRead(file))
            {
                byte[] buffer = new byte[4 * 1024 * 1024];
                int read;
                while ((read = ReadBlock(stream, buffer)) > 0)
                {
                    byte[] blockHash = block.ComputeHash(buffer, 0, read);
                    outer.TransformBlock(blockHash, 0, blockHash.Length, null, 0);
                }
                outer.TransformFinalBlock(new byte[0], 0, 0);
                return Hex(outer.Hash);
            }
        }

        /// <summary>Google Drive's md5Checksum: the file's MD5 in hex.</summary>
        public static string Md5(string file)
        {
            using (MD5 md5 = MD5.Create())
            using (FileStream stream = File.OpenRead(file))
            {
                return Hex(md5.ComputeHash(stream));
            }
        }

        private static int ReadBlock(Stream stream, byte[] buffer)
        {
            int total = 0;
            int read;
            while (total < buffer.Length && (read = stream.Read(buffer, total, buffer.Length - total)) > 0)
            {
                total += read;
            }
            return total;
        }

        private static string Hex(byte[] bytes)
        {
            return string.Concat(bytes.Select(b => b.ToString("x2")));
        }
    }
}
