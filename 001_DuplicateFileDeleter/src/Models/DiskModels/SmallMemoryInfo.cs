/*
 * Protobuf-net message giving a file count and a total file size, both encoded as fixed eight-byte
 * unsigned values.
 */
using ProtoBuf;

namespace DuplicateFileDeleter.Models.DiskModels
{
    [ProtoContract]
    public class SmallMemoryInfo
    {
        [ProtoMember(1, DataFormat = DataFormat.FixedSize)]
        public ulong FileCount { get; set; }

        [ProtoMember(2, DataFormat = DataFormat.FixedSize)]
        public ulong TotalFileSize { get; set; }
    }
}
