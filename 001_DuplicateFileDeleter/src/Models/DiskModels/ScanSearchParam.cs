/*
 * Protobuf-net message of scan filters: lists of file types, file names and directory names, plus
 * minimum and maximum file sizes sent as fixed eight-byte values.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace DuplicateFileDeleter.Models.DiskModels
{
    [ProtoContract]
    public class ScanSearchParam
    {
        [ProtoMember(1)]
        public List<string> FileTypes { get; set; }

        [ProtoMember(2)]
        public List<string> FileNames { get; set; }

        [ProtoMember(3)]
        public List<string> DirNames { get; set; }

        [ProtoMember(4, DataFormat = DataFormat.FixedSize)]
        public ulong FileMinSize { get; set; }

        [ProtoMember(5, DataFormat = DataFormat.FixedSize)]
        public ulong FileMaxSize { get; set; }
    }
}
