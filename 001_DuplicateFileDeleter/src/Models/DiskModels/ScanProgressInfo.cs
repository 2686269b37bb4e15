/*
 * Protobuf-net message reporting scan progress as a type, a sub-type, and progress and total
 * counts. The counts are written as fixed four-byte fields rather than varints.
 */
using ProtoBuf;
using System;

namespace DuplicateFileDeleter.Models.DiskModels
{
    [ProtoContract]
    public class ScanProgressInfo
    {
        [ProtoMember(1)]
        public ProgressType Type { get; set; }
        
        [ProtoMember(2)]
        public ProgressSubType Sub_type { get; set; } 

        [ProtoMember(3, DataFormat = DataFormat.FixedSize)]
        public int Progress { get; set; }
    
        [ProtoMember(4, DataFormat = DataFormat.FixedSize)]
        public int Total { get; set; }
    }
}
