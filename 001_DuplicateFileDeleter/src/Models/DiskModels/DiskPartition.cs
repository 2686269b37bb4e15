/*
 * Describes one disk partition as a plain property bag. Members carrying both DataMember and
 * ProtoMember are the serialized form, with a data-contract name and a protobuf field number each.
 * Members marked IgnoreDataMember have no ProtoMember, so both serializers skip them and they hold
 * only in-memory state such as typed enums and scan settings.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;
namespace DuplicateFileDeleter.Models.DiskModels
{
    [ProtoContract]
    public class DiskPartition
    {
        /// <summary>
        /// Four strings start as empty so they are not null after construction, while DeviceId and
        /// Name stay null until assigned.
        /// </summary>
        public DiskPartition()
        {
            this.Uuid = string.Empty;
            this.MountPoint = string.Empty;
            this.ScanFolder = string.Empty;
            this.ScanThumbFolder = string.Empty;
        }
        /// <summary>
        /// Protobuf identifies each member by its number on the wire, so changing a number stops
        /// earlier serialized data from reading into the same property.
        /// </summary>
        [DataMember(Name = "uuid")]
        [ProtoMember(1)]
        public string Uuid { get; set; }
        [DataMember(Name = "device_id")]
        [ProtoMember(2)]
        public string DeviceId { get; set; }
        [DataMember(Name = "is_used_disk_id")]
        [ProtoMember(3)]
        public bool IsUsedDiskId { get; set; }
        [DataMember(Name = "can_read")]
        [ProtoMember(4)]
        public bool CanRead { get; set; }
        /// <summary>
        /// FixedSize writes an int as a 4-byte fixed32 instead of a varint, so every value costs
        /// exactly 4 bytes, where a negative value such as -1 would cost 10 bytes as a varint. The
        /// typed SystemType property below is not serialized, so only this int is stored.
        /// </summary>
        [DataMember(Name = "filesystem_type")]
        [ProtoMember(5, DataFormat = DataFormat.FixedSize)]
        public int EnumSystemType { get; set; }

        [DataMember(Name = "name")]
        [ProtoMember(6)]
        public string Name { get; set; }
        [DataMember(Name = "index")]
        [ProtoMember(7, DataFormat = DataFormat.FixedSize)]
        public int PartitionIndex { get; set; }
        /// <summary>
        /// For ulong members FixedSize means a fixed64 of 8 bytes, so a large offset or size never
        /// grows past 8 bytes, but a value like 0 still takes 8.
        /// </summary>
        [DataMember(Name = "disk_offset")]
        [ProtoMember(8, DataFormat = DataFormat.FixedSize)]
        public ulong DiskOffset { get; set; }
        [DataMember(Name = "mount_point")]
        [ProtoMember(9)]
        public string MountPoint { get; set; }
        [DataMember(Name = "total_size")]
        [ProtoMember(10, DataFormat = DataFormat.FixedSize)]
        public ulong TotalSize { get; set; }
        [DataMember(Name = "free_size")]
        [ProtoMember(11, DataFormat = DataFormat.FixedSize)]
        public ulong FreeSize { get; set; }
        [DataMember(Name = "block_size")]
        [ProtoMember(12, DataFormat = DataFormat.FixedSize)]
        public ulong BlockSize { get; set; }
        /// <summary>
        /// Field number 13 is not assigned in this class; tags only need to be unique, not
        /// consecutive.
        /// </summary>
        [DataMember(Name = "is_system_partition")]
        [ProtoMember(14)]
        public bool IsSystemPartition { get; set; }
        [DataMember(Name = "is_lost_partition")]
        [ProtoMember(15)]
        public bool IsLostPartition { get; set; }
        [DataMember(Name = "is_set_vmemory")]
        [ProtoMember(16)]
        public bool IsSetVmemory { get; set; }
        [DataMember(Name = "disk_index")]
        [ProtoMember(17, DataFormat = DataFormat.FixedSize)]
        public int DiskIndex { get; set; }
        [DataMember(Name = "is_external")]
        [ProtoMember(18)]
        public bool IsExternal { get; set; }
        [DataMember(Name = "disk_type")]
        [ProtoMember(19, DataFormat = DataFormat.FixedSize)]
        public int EnumDiskType { get; set; }
        [DataMember(Name = "device_type")]
        [ProtoMember(20, DataFormat = DataFormat.FixedSize)]
        public int EnumDiskDeviceType { get; set; }
        [DataMember(Name = "partition_type")]
        [ProtoMember(21, DataFormat = DataFormat.FixedSize)]
        public int EnumVoumeType { get; set; }
        [DataMember(Name = "media_attr")]
        [ProtoMember(22, DataFormat = DataFormat.FixedSize)]
        public int EnumMediaAttribute { get; set; }
        /// <summary>
        /// This and the following typed properties are excluded from serialization, so after
        /// deserialization they keep their default values until set separately.
        /// </summary>
        [IgnoreDataMember]
        public FileSystemType SystemType { get; set; }
        [IgnoreDataMember]
        public DiskType DiskType { get; set; }
        [IgnoreDataMember]
        public DiskDeviceType DiskDeviceType { get; set; }

        /// <summary>
        /// The Volume Type if Part of Windows Dynamic Disk, is a Dynamic Partition
        /// </summary>
        [IgnoreDataMember]
        public VolumeType VoumeType { get; set; }

        /// <summary>
        /// The Name for lost Disk, Start From 0
        /// </summary>
        [IgnoreDataMember]
        public byte LostIndex { get; set; }
        /// <summary>
        /// The Lost Partition Not have Mount Point, Assign an Alphabet char, for show in Ui
        /// Value START FROM 0 ~ 25, convert to A~Z char 
        /// </summary>
        [IgnoreDataMember]
        public byte UnmountedIndex { get; set; }
        [IgnoreDataMember]
        public bool IsUnmountedPartition { get; set; }
        [IgnoreDataMember]
        public DiskPartitionType PartitionType { get; set; }

        /// <summary>
        /// A second DiskPartitionType value, kept apart from PartitionType.
        /// </summary>
        [IgnoreDataMember]
        public DiskPartitionType ScanPartitionType { get; set; }
        [IgnoreDataMember]
        public DiskMediaAttribute MediaAttribute { get; set; }

        /// <summary>
        /// Initialized to empty in the constructor, like ScanThumbFolder.
        /// </summary>
        [IgnoreDataMember]
        public string ScanFolder { get; set; }

        [IgnoreDataMember]
        public bool IsScanHistory { get; set; }

        [IgnoreDataMember]
        public bool EnableSmallMemory { get; set; }

        [IgnoreDataMember]
        public string ScanThumbFolder { get; set; }
        [IgnoreDataMember]
        public string PartitionFileType { get; }
    }
}
