/*
 * Disk scan stages with explicit values 0 to 6, with None as zero.
 */
namespace DuplicateFileDeleter.Models.DiskModels
{
    public enum DiskScanStatus
    {
        None=0,
        Scanning=1,
        Complete=2,
        Loading=3,
        DeleteAnalysising=4,
        SelectRubbish=5,
        SelectDelete=6,
    }
}
