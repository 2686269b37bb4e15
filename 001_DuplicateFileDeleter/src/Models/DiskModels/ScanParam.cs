/*
 * Holds the settings of one scan as a protobuf-net contract, so it can be serialized; the nested
 * disk, partition and search parameters travel as members 9 to 11.
 */
using DuplicateFileDeleter.Enums.DuplicateFile;
using ProtoBuf;

namespace DuplicateFileDeleter.Models.DiskModels
{
    /// <summary>
    /// Tags 12 to 14 mark Disk, DiskPartition and ScanSearchParam as subtypes of this contract;
    /// they must not reuse member numbers 1 to 11, and changing any number stops data already
    /// written from reading back.
    /// </summary>
    [ProtoContract]
    [ProtoInclude(12, typeof(Disk))]
    [ProtoInclude(13, typeof(DiskPartition))]
    [ProtoInclude(14, typeof(ScanSearchParam))]
    public class ScanParam
    {
        /// <summary>
        /// FixedSize writes the value as four bytes instead of a varint, so its encoded length does
        /// not depend on the number.
        /// </summary>
        [ProtoMember(1, DataFormat = DataFormat.FixedSize)]
        public int DiskIndex { get; set; }

        [ProtoMember(2, DataFormat = DataFormat.FixedSize)]
        public int PartitionIndex { get; set; }

        [ProtoMember(3, DataFormat = DataFormat.FixedSize)]
        public int ScanType { get; set; }
        
        [ProtoMember(4, DataFormat = DataFormat.FixedSize)]
        public int ScanDataType { get; set; }

        [ProtoMember(5)]
        public string Password { get; set; }

        [ProtoMember(6)]
        public string RawFolder { get; set; }

        [ProtoMember(7, DataFormat = DataFormat.FixedSize)]
        public uint ScanFileTypes { get; set; }

        [ProtoMember(8)]
        public string ScanFolder { get; set; }

        [ProtoMember(9)]
        public Disk DiskInfo { get; set; }

        [ProtoMember(10)]
        public DiskPartition PartitionInfo { get; set; }

        [ProtoMember(11)]
        public ScanSearchParam ScanSearch { get; set; }
    }
}
