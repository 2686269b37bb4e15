/*
 * Builds a feature code for a file from sampled content. A subclass fixes CodeType, BlockCount and
 * LengthPercent through virtual properties, and Generate passes them to the static GenerateCode.
 * GenerateCode plans the blocks with Blocks and hashes each one with SHA1 through a single stream.
 * It then adds a whole-file hash chosen by the code type and packs everything with
 * FeatureCode.RestoreCode.
 */
using DuplicateFileDeleter.Models;
using DuplicateFileDeleter.Models.Base;
using DuplicateFileDeleter.Models.Scan;
using DuplicateFileDeleter.Enums.DuplicateFile;
using CodeType = DuplicateFileDeleter.Enums.DuplicateFile.CodeType;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DuplicateFileDeleter.BLL.CodeGenerat
{
    public abstract class CodeGenerater : ICodeGenerate
    {
        private static readonly string CurMasterInfo = Guid.NewGuid().ToString();
        /// <summary>
        /// 10 * 1024 * 1024 is 10,485,760 bytes, exposed to the assembly as MinWholeFileLength.
        /// </summary>
        private static readonly ulong MinLength = 10 * 1024 * 1024;

        /// <summary>
        /// The base returns the enum's zero value; concrete generators override it.
        /// </summary>
        public virtual CodeType CodeType { get { return default(CodeType); } }
        internal static ulong MinWholeFileLength
        {
            get
            {
                return CodeGenerater.MinLength;
            }
        }

        /// <summary>
        /// Zero by default; WholeCodeGenerater sets four blocks over one percent of the file.
        /// </summary>
        protected virtual uint BlockCount { get { return default(uint); } }
        protected virtual uint LengthPercent { get { return default(uint); } }

        public FeatureCode Generate(IScanFileInfo fileInfo)
        {
            return GenerateCode(fileInfo, CodeType, BlockCount, LengthPercent);
        }

        public static FeatureCode GenerateCode(IScanFileInfo fileInfo, CodeType codeType,uint blockCount,ulong lengthPercent)
        {
            var fileBlockInfo = new List<string>();
            var blockInfos = Blocks(fileInfo.Size, blockCount, lengthPercent).ToList();

            using (var stream = new MStream(fileInfo.FullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite,
                fileInfo.FileId))
            {
                byte[] buffer;
                foreach (var blockInfo in blockInfos)
                {
                    stream.Seek((long)blockInfo.Start, SeekOrigin.Begin);
                    buffer = new byte[blockInfo.Length];
                    stream.Read(buffer, 0, (int)blockInfo.Length);
                    var sha1 = Hasher.SHA1(buffer);
                    // Each entry reads start/length/hash, e.g. 0/3/ followed by the block's SHA1
                    // text, in plan order.
                    fileBlockInfo.Add(string.Format("{0}/{1}/{2}", blockInfo.Start, blockInfo.Length, sha1));
                    GC.Collect();
                }
            }

            // WholeFile takes the hash from Hasher.CombineAndHashFileBlocks; every other type,
            // such as Low, takes it from GeneratWholeCode.GenerateWholeFileCode.
            string fileHash = codeType == CodeType.WholeFile ? Hasher.CombineAndHashFileBlocks(fileInfo) : GeneratWholeCode.GenerateWholeFileCode(fileInfo);
            return new FeatureCode() { Code = FeatureCode.RestoreCode(fileHash, codeType, blockCount, lengthPercent, fileBlockInfo) };
        }
             
        /// <summary>
        /// Opens its own stream for one block and returns its SHA1 as a string; FileHashBytes below
        /// does the same but returns the raw hash bytes.
        /// </summary>
        private static string FileHash(IFileInfo file, BlockInfo block)
        {
            using (var stream = new MStream(file.FullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, file.FileId))
            {
                stream.Seek((long)block.Start, SeekOrigin.Begin);
                var buffer = new byte[block.Length];
                stream.Read(buffer, 0, (int)block.Length);
                return Hasher.SHA1(buffer);
            }
        }

        /// <summary>
        /// 分块hash
        /// </summary>
        private static byte[] FileHashBytes(IFileInfo file, BlockInfo block)
        {
            using (var stream = new MStream(file.FullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, file.FileId))
            {
                stream.Seek((long)block.Start, SeekOrigin.Begin);
                var buffer = new byte[block.Length];
                stream.Read(buffer, 0, (int)block.Length);
                return Hasher.SHA1Bytes(buffer);
            }
        }

        /// <summary>
        /// 根据文件长度和块数生成分块计划
        /// </summary>
        /// <param name="length">长度</param>
        /// <param name="blockCount">块数</param>
        /// <returns>分块计划集</returns>
        private static IEnumerable<BlockInfo> Blocks(ulong length, uint blockCount,ulong lengthPercent)
        {
            // Each block gets an equal, rounded-up share of the sampled length: a 1000-byte file
            // at 1 percent over 4 blocks gives 1000 * 0.01 / 4 = 2.5, so 3 bytes.
            uint size = Convert.ToUInt32(Math.Ceiling(length * (lengthPercent / 100.0) / blockCount));

            return Enumerable.Range(0, Convert.ToInt32(blockCount)).Select(start =>
            {
                var info = new BlockInfo();
                // Blocks sit back to back from offset 0, so the example gives starts 0, 3, 6 and 9
                // and samples only the head of the file.
                info.Start = Convert.ToUInt64(start * size);

                // A block running past the end is cut to the remaining bytes (none when it starts
                // at or after the end), so no read goes beyond the file length.
                info.Length = info.Start + size > length
                    ? (info.Start < length ? length - info.Start : 0)
                    : size;

                return info;
            });
        }
    }
}
