using System.Collections.Generic;

namespace DuplicateFileDeleter.Models.Scan
{
    /// <summary>
    /// The scan options, one instance for the program; the defaults are the ones the settings dialog's
    /// reset restores.
    /// </summary>
    public class ScanParameter
    {
        private static readonly ScanParameter _instance = new ScanParameter();

        public static ScanParameter GetInstance()
        {
            return _instance;
        }

        public bool NotScanZeroByteFile { get; set; } = false;

        public bool NotScanHiddenFile { get; set; } = true;

        public bool NotScanSystemFile { get; set; } = true;

        /// <summary>
        /// The file categories to scan (DuplicateFileCategory values); empty or Duplicate means all.
        /// </summary>
        public List<int> ExtensionCategory { get; } = new List<int> { DuplicateFileCategory.Duplicate };

        /// <summary>
        /// Percent from which two photos count as similar.
        /// </summary>
        public int SimilarThreshold { get; set; } = 90;
    }
}
