// Stand-in for the outside DuplicateFileApi drive model: a drive's media type and its scan state, and whether a function is hidden.
namespace DuplicateFileApi.Models
{
    public enum HiddenState
    {
        NotHidden,
        Hidden
    }

    public class DriveInfoModel
    {
        public DuplicateFileApi.Utils.DriveMediaTypeEnum MediaType { get; set; }

        /// <summary>Scan state of the drive, in CheckState's numbering (0 not scanned, 1 scanned, 2 scanning).</summary>
        public int ScanState { get; set; }
    }
}

namespace DuplicateFileApi.Utils
{
    public enum DriveMediaTypeEnum
    {
        Unknown,
        CD_ROM,
        RAM_DISK
    }
}
