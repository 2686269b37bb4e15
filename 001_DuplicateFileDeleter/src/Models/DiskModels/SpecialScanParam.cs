/*
 * Serializes the parameters of a special scan with protobuf-net: an identifier, the scan type as a
 * fixed-width int, and the database and output folders.
 */
using DuplicateFileDeleter.Enums.DuplicateFile;
using ProtoBuf;

namespace DuplicateFileDeleter.Models.DiskModels
{
    [ProtoContract]
    public class SpecialScanParam
    {
        [ProtoMember(1)]
        public string Uuid { get; set; }

        [ProtoMember(2, DataFormat = DataFormat.FixedSize)]
        public int ScanType { get; set; }

        [ProtoMember(3)]
        public string DBFolder { get; set; }

        [ProtoMember(4)]
        public string OutFolder { get; set; }

    }
}
