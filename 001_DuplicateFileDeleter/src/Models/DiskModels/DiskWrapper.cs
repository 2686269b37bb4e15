/*
 * Groups a list of disks, a list of volumes and a trim status number into one protobuf-net
 * contract so they are serialized and read back as a single message, with tags 1 to 3 for the
 * members and 4 and 5 declared for subtypes.
 */
using System.Collections.Generic;

namespace DuplicateFileDeleter.Models.DiskModels
{
    [ProtoBuf.ProtoContract()]
    [ProtoBuf.ProtoInclude(4, typeof(Disk))]
    [ProtoBuf.ProtoInclude(5, typeof(DiskPartition))]
    public class DiskWrapper
    {
        private List<Disk> disks = new List<Disk>();
        private List<DiskPartition> volumes=new List<DiskPartition>();
        private int systemTrimStatus = 0;
        [ProtoBuf.ProtoMember(1)]
        public List<Disk> Disks { get { return disks; } set { disks = value; } }
        [ProtoBuf.ProtoMember(2)]
        public List<DiskPartition> Volumes { get { return volumes; } set { volumes = value; } }
        /// <summary>
        /// FixedSize makes protobuf-net write this int as a fixed 4-byte field rather than a
        /// varint.
        /// </summary>
        [ProtoBuf.ProtoMember(3, DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public int SystemTrimStatus { get { return systemTrimStatus; } set { systemTrimStatus = value; } }
    }
}
