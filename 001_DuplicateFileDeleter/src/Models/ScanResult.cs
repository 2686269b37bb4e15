/*
 * Holds the totals of one duplicate scan together with the duplicate lists. Each setter assigns
 * only when the new value differs, which has the same effect as a plain assignment because nothing
 * is notified.
 */
using System.Collections.Generic;
using DuplicateFileDeleter.Enums.Base;
using DuplicateFileDeleter.Enums.DuplicateFile;

namespace DuplicateFileDeleter.Models
{
    /// <summary>
    /// 掃描結果的訊息
    /// </summary>
    public class ScanResult
    {
        #region public ulong TotalScanFileCount
        /// <summary>
        /// The counts are ulong, so they start at 0 and cannot go negative.
        /// </summary>
        private ulong _totalScanFileCount;
        /// <summary>
        /// 掃描的檔案總數
        /// </summary>
        public ulong TotalScanFileCount
        {
            get
            {
                return _totalScanFileCount;
            }
            set
            {
                if (_totalScanFileCount != value)
                    _totalScanFileCount = value;
            }
        }
        #endregion
        #region public ulong TotalRepeatFileCount
        private ulong _totalRepeatFileCount;
        /// <summary>
        /// 掃描後被視為重複檔案的檔案總數 - 每個群組第一個檔案為原始檔案，其餘都是重複檔案
        /// </summary>
        public ulong TotalRepeatFileCount
        {
            get
            {
                return _totalRepeatFileCount;
            }
            set
            {
                if (_totalRepeatFileCount != value)
                    _totalRepeatFileCount = value;
            }
        }
        #endregion
        #region public ulong TotalRepeatGroupCount
        private ulong _totalRepeatGroupCount;
        /// <summary>
        /// 掃描後被視為重複檔案的群組總數
        /// </summary>
        public ulong TotalRepeatGroupCount
        {
            get
            {
                return _totalRepeatGroupCount;
            }
            set
            {
                if (_totalRepeatGroupCount != value)
                    _totalRepeatGroupCount = value;
            }
        }
        #endregion
        #region public Dictionary<string, List<ScanFileInfo>> RepeatFiles
        /// <summary>
        /// Starts as an empty dictionary from a string key to the list of files sharing it. The
        /// setter replaces the whole dictionary and also accepts null.
        /// </summary>
        private Dictionary<string, List<ScanFileInfo>> _repeatFiles = new Dictionary<string, List<ScanFileInfo>>();
        /// <summary>
        /// 掃描後的所有重複檔案 - 用來保存重複檔案清單
        /// </summary>
        public Dictionary<string, List<ScanFileInfo>> RepeatFiles
        {
            get
            {
                return _repeatFiles;
            }
            set
            {
                // Compares references, so assigning the same instance leaves the field untouched.
                if (_repeatFiles != value)
                    _repeatFiles = value;
            }
        }
        #endregion
    }
}
