using System;

namespace DuplicateFileDeleter.Models.DiskModels
{
    /// <summary>
    /// Not marked for protobuf or JSON contract; property names with underscores carry any
    /// name-based serialization as they stand.
    /// </summary>
    public class DiskEnumMethod
    {
        /// <summary>
        /// The Command id for query which method do we use for Enum Disk
        /// </summary>
        public SByte Cmd { get; set; }
        /// <summary>
        /// Which method do we use for Enum Disk
        /// </summary>
        public int Enum_type { get; set; }
        /// <summary>
        /// GET Serial Number method
        /// </summary>
        public SByte Serial_type { get; set; }
        /// <summary>
        /// This Method is include lost partition
        /// </summary>
        public bool Is_contain_lost { get; set; }
        /// <summary>
        /// Whether another Enum method is used to complete the first method's disk enumeration
        /// </summary>
        public bool Is_contain_other { get; set; }
    }
}
