/*
 * Protobuf-net message holding a scan result code, encoded fixed-size.
 */
using ProtoBuf;

namespace DuplicateFileDeleter.Models.DiskModels
{
    [ProtoContract]
    public class ScanResult
    {
        [ProtoMember(1, DataFormat = DataFormat.FixedSize)]
        public int Code { get; set; }
    }
}
