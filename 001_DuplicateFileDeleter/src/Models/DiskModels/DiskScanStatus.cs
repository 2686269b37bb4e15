namespace DuplicateFileDeleter.Models.DiskModels
{
    public enum DiskScanStatus
    {
        /// <summary>
        /// Values are fixed to match stored or exchanged status codes.
        /// </summary>
        None=0,
        Scanning=1,
        Complete=2,
    }
}
