using System;
using DuplicateFileDeleter.Enums.DuplicateFile;

namespace DuplicateFileDeleter.BLL
{
    public class CleanUpdateInfo
    {
        public long AllCount { get; set; }
        public long DelCount { get; set; }
        public string Estimated { get; set; }
        public string CurrentFilePath { get; set; }
        /// <summary>
        /// Running total of bytes removed so far; unsigned, so it can never go negative.
        /// </summary>
        public ulong DelSize { get; set; }
        public double Percent { get; set; }

        /// <summary>
        /// The path being handled (CurrentFilePath).
        /// </summary>
        public string CurrentPath { get => CurrentFilePath; set => CurrentFilePath = value; }

        /// <summary>
        /// The share done, 0 to 100 (Percent).
        /// </summary>
        public float CurrentPercent { get => (float)Percent; set => Percent = value; }

        public ScanHandleType ScanHandleType { get; set; }

        /// <summary>
        /// The time since the start, as "hh:mm:ss.s".
        /// </summary>
        public string HaveScannedComputedHour { get; set; }

        public ProcessType Type { get; set; }

        /// <summary>
        /// The file handled, or at the end the text that the run finished.
        /// </summary>
        public string Info { get; set; }

        /// <summary>
        /// The time the run took (at the end).
        /// </summary>
        public TimeSpan Time { get; set; }
    }

    /// <summary>
    /// What a CleanUpdateInfo reports: progress, or the end of the run.
    /// </summary>
    public enum ScanHandleType
    {
        Clean,
        Finish
    }

    public enum ProcessType
    {
        PublicInformation
    }
}
