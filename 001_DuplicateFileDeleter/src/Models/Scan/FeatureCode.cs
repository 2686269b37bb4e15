using System.Collections.Generic;

namespace DuplicateFileDeleter.Models.Scan
{
    /// <summary>
    /// A file's fingerprint: one string packing the content hash and the block plan with each block's
    /// hash, so two files match exactly when their codes are equal.
    /// </summary>
    public class FeatureCode : IFeatureCode
    {
        public string Code { get; set; }

        public DuplicateFileDeleter.Enums.DuplicateFile.CodeType CodeType { get; set; }

        public bool IsEmpty
        {
            get { return string.IsNullOrEmpty(Code); }
        }

        /// <summary>
        /// Packs the parts into one comparable string: "type|blockCount|percent|fileHash|block;block...".
        /// </summary>
        public static string RestoreCode(string fileHash, DuplicateFileDeleter.Enums.DuplicateFile.CodeType codeType, uint blockCount, ulong lengthPercent, List<string> blockInfos)
        {
            return string.Format("{0}|{1}|{2}|{3}|{4}", codeType, blockCount, lengthPercent, fileHash, string.Join(";", blockInfos));
        }
    }
}
