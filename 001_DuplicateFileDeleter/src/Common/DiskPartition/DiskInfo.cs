using System.Collections.Generic;
using System.Management;

namespace DuplicateFileDeleter.Common.DiskPartition
{
    /// <summary>
    /// Plain data holder for one physical disk; it performs no validation and no queries itself.
    /// </summary>
    public class DiskInfo
    {
        // variable define
        private int _DiskIndex;
        private DiskType _DiskType;
        private MediaType _MediaType;
        private InterfaceType _InterfaceType;
        private string _SerialNumber;
        private long _Size;
        private List<int> _PartitionIndexs;

        public int DiskIndex { get => _DiskIndex; set => _DiskIndex = value; }
        public DiskType DiskType { get => _DiskType; set => _DiskType = value; }
        public MediaType MediaType { get => _MediaType; set => _MediaType = value; }
        public InterfaceType InterfaceType { get => _InterfaceType; set => _InterfaceType = value; }

        public string SerialNumber { get => _SerialNumber; set => _SerialNumber = value; }

        public long Size { get => _Size; set => _Size = value; }

        /// <summary>
        /// Stays null until assigned, since no constructor creates the list; callers must check for
        /// null before iterating.
        /// </summary>
        public List<int> PartitionIndexs { get => _PartitionIndexs; set => _PartitionIndexs = value; }
    }
}
