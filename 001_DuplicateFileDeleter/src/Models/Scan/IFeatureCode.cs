using DuplicateFileDeleter.Enums.DuplicateFile;

namespace DuplicateFileDeleter.Models.Scan
{
    /// <summary>
    /// Fingerprint used to match files; Code is read according to CodeType.
    /// </summary>
    public interface IFeatureCode 
    {
        /// <summary>
        /// Base64 或者HASH值
        /// </summary>
        string Code { get; set; }

        /// <summary>
        /// Base64， Hash类型
        /// </summary>
        DuplicateFileDeleter.Enums.DuplicateFile.CodeType CodeType { get; set; }

        /// <summary>
        /// True when there is no code yet. Check it before comparing fingerprints.
        /// </summary>
        bool IsEmpty { get; }
    }
}
