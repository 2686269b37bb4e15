/*
 * Holds descriptive data for one disk and maps it to two serialized forms: protobuf-net reads the
 * ProtoMember numbers, and data-contract serialization reads the DataMember names. The three
 * enum-typed properties take part in neither form, and only their integer counterparts are written
 * and read.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace DuplicateFileDeleter.Models.DiskModels
{
    [ProtoContract]
    public class Disk
    {
        private string name;

        private bool isExternal;

        private bool isDynamic;

        private int index;

        private ulong totalSize;

        private string uuid;

        private string serialNumber;

        private string vendorName;

        private string deviceId;

        private string productName;

        private DiskType diskType;

        private DiskDeviceType diskDeviceType;

        private DiskPTType diskPTType;

        /// <summary>
        /// The ProtoMember number, not the property name or its position, identifies each value on
        /// the wire, so renumbering a member stops earlier-written data from mapping back onto it.
        /// </summary>
        [DataMember(Name = "uuid")]
        [ProtoMember(1)]
        public string Uuid
        {
            get { return uuid; }
            set { uuid = value; }
        }

        [ProtoMember(2)]
        [DataMember(Name = "device_id")]
        public string DeviceId
        {
            get { return deviceId; }
            set { deviceId = value; }
        }

        /// <summary>
        /// ZigZag encoding keeps negative values short: -1 becomes 1 and 1 becomes 2 before varint
        /// encoding, so -1 takes one byte instead of ten.
        /// </summary>
        [ProtoMember(3, DataFormat = DataFormat.ZigZag)]
        [DataMember(Name = "index")]
        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        [DataMember(Name = "total_size")]
        [ProtoMember(4)]
        public ulong TotalSize
        {
            get { return totalSize; }
            set { totalSize = value; }
        }

        [ProtoMember(5)]
        [DataMember(Name = "name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [DataMember(Name = "is_external")]
        [ProtoMember(6)]
        public bool IsExternal
        {
            get { return isExternal; }
            set { isExternal = value; }
        }

        /// <summary>
        /// Auto-property with its own storage: nothing here copies between it and the diskType
        /// field, so setting DiskType leaves this value unchanged, and setting this leaves DiskType
        /// unchanged.
        /// </summary>
        [DataMember(Name = "disk_type")]
        [ProtoMember(7, DataFormat = DataFormat.ZigZag)]
        public int EnumDiskType
        {
            get;
            set;
        }

        [DataMember(Name = "device_type")]
        [ProtoMember(8, DataFormat = DataFormat.ZigZag)]
        public int EnumDiskDeviceType
        {
            get;
            set;
        }

        [ProtoMember(9, DataFormat = DataFormat.ZigZag)]
        [DataMember(Name = "dpt_type")]
        public int EnumDiskPTType
        {
            get;
            set;
        }

        [DataMember(Name = "serial_number")]
        [ProtoMember(10)]
        public string SerialNumber
        {
            get { return serialNumber; }
            set { serialNumber = value; }
        }

        [ProtoMember(11)]
        [DataMember(Name = "is_dynamic")]
        public bool IsDynamic
        {
            get { return isDynamic; }
            set { isDynamic = value; }
        }

        /// <summary>
        /// Numbers 12 to 19 are unassigned in this class, and from 16 up each field key takes two
        /// bytes on the wire instead of one.
        /// </summary>
        [ProtoMember(20)]
        [DataMember(Name = "vendor_name")]
        public string VendorName
        {
            get { return vendorName; }
            set { vendorName = value; }
        }

        [ProtoMember(21)]
        [DataMember(Name = "product_name")]
        public string ProductName
        {
            get { return productName; }
            set { productName = value; }
        }

        /// <summary>
        /// Neither serialized form carries this value; only EnumDiskType is written and read.
        /// </summary>
        [IgnoreDataMember]
        public DiskType DiskType
        {
            get { return diskType; }
            set { diskType = value; }
        }

        [IgnoreDataMember]
        public DiskDeviceType DiskDeviceType
        {
            get { return diskDeviceType; }
            set { diskDeviceType = value; }
        }

        [IgnoreDataMember]
        public DiskPTType DiskPTType
        {
            get { return diskPTType; }
            set { diskPTType = value; }
        }
    }
}
