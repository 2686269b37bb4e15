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
    }
}
