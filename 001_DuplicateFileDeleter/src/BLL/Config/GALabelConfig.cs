/*
 * Holds a flat set of settings, mostly strings plus two booleans, in one process-wide object that
 * the static constructor creates and Instance hands out. Every property is a plain pass-through to
 * its backing field, with no validation, conversion or change notification, so readers see exactly
 * the last value written. The public parameterless constructor lets other copies exist beside
 * Instance, for example one built by XmlSerializer, and such a copy shares no state with it.
 */
using System.Xml.Serialization;
using DuplicateFileDeleter.Common;

namespace DuplicateFileDeleter.BLL.Config
{
    public class GALabelConfig : IConfig
    {
        /// <summary>
        /// Assigned once in the static constructor and readonly afterwards, so Instance returns the
        /// same object for the life of the process.
        /// </summary>
        [XmlIgnore]
        private static readonly GALabelConfig instance;

        /// <summary>
        /// String fields start as null until something assigns them, so code reading them must
        /// handle null.
        /// </summary>
        private string scanType;

        private string scanDeviceType;

        private string strBackStageScan;

        private string strUpdaterForm;

        /// <summary>
        /// Unlike most fields here this is a bool, so it starts as false rather than null.
        /// </summary>
        private bool isAutoClear;

        private string deleteType;

        /// <summary>
        /// Despite its yes/no style name this is a string, so any true/false meaning depends on how
        /// callers write and read the text.
        /// </summary>
        private string isClickStopScan;

        /// <summary>
        /// Totals such as sizes and counts are kept as text, so the caller has to parse them before
        /// doing arithmetic.
        /// </summary>
        private string scanTotalSize;

        private string scanTotalCount;

        private string scanTotalGroup;

        private string cleanTotleSize;

        private string cleanTotalCount;

        private string cleanTime;

        private string cleanTotalGroup;

        private string previewStatus;

        private string scanTotalTimes;

        private string selectContentType;

        private string selectTypes;

        private string selectSpecilType;

        private string skipFiles;

        private string simlarThreshold;

        private bool isRemoveFile;

        /// <summary>
        /// Getter only, so the shared object cannot be replaced and only its properties can change.
        /// </summary>
        [XmlIgnore]
        public static GALabelConfig Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The runtime runs this once, before the type is first used, so instance is set before any
        /// read of Instance.
        /// </summary>
        static GALabelConfig()
        {
            instance = new GALabelConfig();
        }

        /// <summary>
        /// Public and parameterless, as XmlSerializer requires to create objects; each call makes a
        /// new, separate object rather than the shared one.
        /// </summary>
        public GALabelConfig()
        {
        }

        public string ScanType
        {
            get { return scanType; }
            set { scanType = value; }
        }

        public string ScanDeviceType
        {
            get { return scanDeviceType; }
            set { scanDeviceType = value; }
        }

        public string StrBackStageScan
        {
            get { return strBackStageScan; }
            set { strBackStageScan = value; }
        }

        public string StrUpdaterForm
        {
            get { return strUpdaterForm; }
            set { strUpdaterForm = value; }
        }

        public bool IsAutoClear
        {
            get { return isAutoClear; }
            set { isAutoClear = value; }
        }

        public string DeleteType
        {
            get { return deleteType; }
            set { deleteType = value; }
        }

        public string IsClickStopScan
        {
            get { return isClickStopScan; }
            set { isClickStopScan = value; }
        }

        public string ScanTotalSize
        {
            get { return scanTotalSize; }
            set { scanTotalSize = value; }
        }

        public string ScanTotalCount
        {
            get { return scanTotalCount; }
            set { scanTotalCount = value; }
        }

        public string ScanTotalGroup
        {
            get { return scanTotalGroup; }
            set { scanTotalGroup = value; }
        }

        public string CleanTotleSize
        {
            get { return cleanTotleSize; }
            set { cleanTotleSize = value; }
        }

        public string CleanTotalCount
        {
            get { return cleanTotalCount; }
            set { cleanTotalCount = value; }
        }

        public string CleanTime
        {
            get { return cleanTime; }
            set { cleanTime = value; }
        }

        public string CleanTotalGroup
        {
            get { return cleanTotalGroup; }
            set { cleanTotalGroup = value; }
        }

        public string PreviewStatus
        {
            get { return previewStatus; }
            set { previewStatus = value; }
        }

        public string ScanTotalTimes
        {
            get { return scanTotalTimes; }
            set { scanTotalTimes = value; }
        }

        public string SelectContentType
        {
            get { return selectContentType; }
            set { selectContentType = value; }
        }

        public string SelectTypes
        {
            get { return selectTypes; }
            set { selectTypes = value; }
        }

        public string SelectSpecilType
        {
            get { return selectSpecilType; }
            set { selectSpecilType = value; }
        }

        public string SkipFiles
        {
            get { return skipFiles; }
            set { skipFiles = value; }
        }

        /// <summary>
        /// The threshold is stored as a string, so no numeric range is enforced here.
        /// </summary>
        public string SimlarThreshold
        {
            get { return simlarThreshold; }
            set { simlarThreshold = value; }
        }

        public bool IsRemoveFile
        {
            get { return isRemoveFile; }
            set { isRemoveFile = value; }
        }
    }
}
