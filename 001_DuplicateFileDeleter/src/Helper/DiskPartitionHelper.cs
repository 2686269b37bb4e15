/*
 * Collects drive and partition data on Windows from System.IO.DriveInfo, WMI queries through
 * System.Management and a Kernel32 volume call. GetDiskInfos and GetPartitionInfos list the
 * mounted drives, keep them by drive type (and, for partitions, by an NTFS file system), and turn
 * each one into a DiskInfo or PartitionInfo. GetDiskInfo reads a fixed list of Win32_LogicalDisk
 * properties for one drive and maps DriveType to a DiskType. GetWmiClassInfos is the generic WMI
 * reader the private helpers use to fetch Win32_DiskDrive, Win32_DiskDriveToDiskPartition and
 * Win32_LogicalDisk rows as string dictionaries. GetWholeDriveLetter cuts a Windows or Unix-style
 * path down to its drive or volume root.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using DuplicateFileDeleter.Common.DiskPartition;
using NLog;

namespace DuplicateFileDeleter.Helper
{
    public static class DiskPartitionHelper
    {
        static readonly ILogger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Public Kernel32 import; in this class only GetDiskType calls it, with null name buffers
        /// and zero sizes, so only the numeric outputs (serial, maximum component length, flags)
        /// are requested.
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint = "GetVolumeInformation", SetLastError = true)]
        public static extern bool GetVolumeInformation(string vol, StringBuilder name, int nameSize, out uint serialNumber,out uint maxNameLength, out uint flags, StringBuilder fileSystemName, int fileSystemNameSize);

        /// <summary>
        /// Returns the WMI DriveType of one drive as a DiskType name, or "Unknown" when the lookup
        /// fails. driveLetter goes unchanged into both DriveInfo and the WMI path
        /// win32_logicaldisk.deviceid="...", so it has to take the DeviceID form, such as "C:".
        /// </summary>
        public static string GetDiskType(string driveLetter)
        {
            // We are only interested in the drive type so that we can filter out non-normal drives
            // http://www.pinvoke.net/default.aspx/kernel32/GetDriveType.html
            DriveInfo driveInfo = new DriveInfo(driveLetter);
            // TotalSize throws when the drive is not ready, such as an empty optical drive, so it
            // is read only for a ready drive.
            long totalSize = driveInfo.IsReady ? driveInfo.TotalSize : 0;

            uint serial;

            // 使用DriveLetter指定特定的驱动器
            System.Management.ManagementObject logicalDisk = new System.Management.ManagementObject(
            "win32_logicaldisk.deviceid=\"" + driveLetter + "\"");

            DiskType diskType;

            // DriveType must stay first in this list, because the conversion after the loop reads
            // diskState[0].
            string[] propertyNames = {"DriveType",
                    "ProviderName", "FileSystem",
                    "MediaType",
                    "Size",
                    "FreeSpace",
                    "IDEController",
                    "IDEConnection",
                    "VolumeDirty",
                    "VolumeSerialNumber",
                    "SupportsDiskQuotas",
                    "VolumeName"};

            List<string> diskState = new List<string>();

            try
            {
                foreach (string name in propertyNames)
                {
                    // 获取特定驱动器属性
                    var value = logicalDisk[name];

                    // A null property becomes an empty string, so diskState keeps one entry per
                    // name, in propertyNames order.
                    if (null != value)
                        diskState.Add(value.ToString());
                    else
                        diskState.Add("");
                }

                // Win32_LogicalDisk reports DriveType as a number, which is parsed here and then
                // converted to DiskType by ConvertUtility.ToEnum.
                diskType = ConvertUtility.ToEnum<DiskType>(int.Parse(diskState[0]));
            }
            catch (Exception e)
            {
                // Every failure in the try, from looking up a drive that does not exist to a
                // DriveType that does not parse, ends here: the result becomes Unknown and a
                // console message is written instead of an exception.
                diskType = DiskType.Unknown;
                Console.WriteLine("驱动器{0}不存在",driveLetter);
            }

            // The volume query runs only when the size read above is more than 1 byte, which
            // leaves out drives that were not ready and so kept a size of 0.
            if (totalSize > 1)
            {
                GetVolumeInformation(driveInfo.RootDirectory.ToString(), null, 0, out serial, out var maximumComponentLength, out _, null, 0);
            }

            // The volume data gathered above is not part of the result.
            return diskType.ToString();
        }

        /// <summary>
        /// Builds a DiskInfo for one drive and sets its DriveType from WMI. It accepts "E:" or
        /// "E:\": a two-character input gets a backslash, so DiskInfo and DriveInfo see "E:\",
        /// while the WMI path uses only the first two characters, "E:".
        /// </summary>
        public static DiskInfo GetDiskInfo(string driveLetter)
        {
            if (driveLetter.Length == 2)
                driveLetter = driveLetter.Insert(2, "\\");

            DiskInfo diskInfo = new DiskInfo(driveLetter);

            // We are only interested in the drive type so that we can filter out non-normal drives
            // http://www.pinvoke.net/default.aspx/kernel32/GetDriveType.html
            DriveInfo driveInfo = new DriveInfo(driveLetter);
            long totalSize = driveInfo.IsReady ? driveInfo.TotalSize : 0;

            // 使用DriveLetter指定特定的驱动器
            ManagementObject logicalDisk = new ManagementObject(
            "win32_logicaldisk.deviceid=\"" + driveLetter.Substring(0,2) + "\"");

            DiskType diskType;

            // DriveType has to remain in this list, because the conversion below looks it up by
            // propertyNames[0].
            string[] propertyNames = {
                    "DriveType",
                    "ProviderName", "FileSystem",
                    "MediaType",
                    "Size",
                    "FreeSpace",
                    "IDEController",
                    "IDEConnection",
                    "VolumeDirty",
                    "VolumeSerialNumber",
                    "SupportsDiskQuotas",
                    "VolumeName" };

            // Keyed by property name; Add throws on a repeated key, so the names in propertyNames
            // must stay distinct.
            Dictionary<string, string> diskState = new Dictionary<string, string>();

            try
            {
                foreach (string name in propertyNames)
                {
                    // 获取特定驱动器属性
                    var value = logicalDisk[name];

                    if (null != value)
                        diskState.Add(name, value.ToString());
                    else
                        diskState.Add(name, "");
                }

                diskInfo.DriveType = ConvertUtility.ToEnum<DiskType>(int.Parse(diskState[propertyNames[0]]));

                return diskInfo;
            }
            catch (Exception e)
            {
                diskInfo.DriveType = DiskType.Unknown;
                Console.WriteLine("驱动器{0}不存在", driveLetter);
            }

            // When a property read or the DriveType parse fails, the drive is listed as Unknown.
            return diskInfo;
        }
        
        /// <summary>
        /// Returns one DiskInfo, built by GetDiskInfo, for each drive from DriveInfo.GetDrives that
        /// is removable, fixed, network, CD-ROM or RAM; the type test drops drives of any other
        /// type, such as NoRootDirectory or Unknown.
        /// </summary>
        public static List<DiskInfo> GetDiskInfos()
        {
            // We are only interested in the drive type so that we can filter out non-normal drives
            // http://www.pinvoke.net/default.aspx/kernel32/GetDriveType.html

            DriveInfo[] drivers = DriveInfo.GetDrives();
            List<DiskInfo> driverInfos = new List<DiskInfo>();

            // With no drives, it prints 0 to the console and returns the empty list.
            if (drivers.Length < 1)
            {
                Console.WriteLine(0);
                return driverInfos;
            }

            //Find all drives:
            if (drivers[0].DriveType == DriveType.NoRootDirectory)
            {
                drivers.ToList().RemoveAt(0);
            }

            foreach (DriveInfo drive in drivers)
            {
                var driveType = drive.DriveType;
                if (driveType == DriveType.Removable || driveType == DriveType.Fixed || driveType == DriveType.Network ||
                    driveType == DriveType.CDRom || driveType == DriveType.Ram)
                {
                    // drive.Name is like "C:\", so GetDiskInfo leaves it as is; a failed lookup adds
                    // the drive as Unknown.
                    driverInfos.Add(GetDiskInfo(drive.Name));
                }
            }

            return driverInfos;
        }

        /// <summary>
        /// Works like GetDiskInfos but yields PartitionInfo objects, and only for removable or
        /// fixed drives whose GetFileSystem text is "ntfs" once lowercased.
        /// </summary>
        public static List<PartitionInfo> GetPartitionInfos()
        {
            // We are only interested in the drive type so that we can filter out non-normal drives
            // http://www.pinvoke.net/default.aspx/kernel32/GetDriveType.html

            DriveInfo[] drivers = DriveInfo.GetDrives();
            List<PartitionInfo> driverInfos = new List<PartitionInfo>();

            if (drivers.Length < 1)
            {
                Console.WriteLine(0);
                return driverInfos;
            }

            //Find all drives:
            if (drivers[0].DriveType == DriveType.NoRootDirectory)
            {
                drivers.ToList().RemoveAt(0);
            }

            // Because of the && order, GetFileSystem is called only for removable or fixed drives.
            driverInfos.AddRange(from drive in drivers
                where (drive.DriveType == DriveType.Removable
                       || drive.DriveType == DriveType.Fixed) && (drive.GetFileSystem().ToLower() == "ntfs")
                select new PartitionInfo(drive));

            return driverInfos;
        }

        /// <summary>
        /// Partition调用本方法
        /// 例如参数 E:\12\3\45 返回E:\
        /// 例如参数 /Volumes/Untitled 返回/Volumes/Untitled
        /// 例如参数 /Volumes/Untitled/123/ 返回/Volumes/Untitled
        /// </summary>
        /// <param name="driveLetter"></param>
        /// <returns></returns>
        public static string GetWholeDriveLetter(string driveLetter)
        {
            // An empty input returns empty at once; a null input is not caught by this test and
            // throws at Trim.
            if (driveLetter == "")
                return "";

            driveLetter = driveLetter.Trim();

            // Only one trailing separator is removed, so "/Volumes/Untitled/123/" becomes
            // "/Volumes/Untitled/123" before the split.
            if (driveLetter.EndsWith("/") || driveLetter.EndsWith("\\"))
                driveLetter = driveLetter.Substring(0, driveLetter.Length - 1);

            // A leading slash yields an empty first element: "/Volumes/Untitled/123" splits into
            // "", "Volumes", "Untitled", "123", which is why the Unix branch uses splits[1] and
            // splits[2].
            var splits = driveLetter.Split('\\', '/');

            // For a Windows path, the text before the first backslash is kept: "E:\12\3\45" gives
            // "E:". A bare "E:" first gets a backslash so IndexOf finds one, and it also comes
            // back as "E:".
            if (driveLetter.Contains(":"))                  //考虑Windows下的路径
            {
                if (driveLetter.EndsWith(":"))              //如果参数只是 E:,不进行截取，后续操作会有问题
                    driveLetter += "\\";

                int index = driveLetter.IndexOf('\\');      //直接截取第一个斜杠前面的部分
                driveLetter = driveLetter.Substring(0, index);
            }
            else if (driveLetter.Contains("/"))             //考虑*inx下的情况
            {
                // With three or more parts, the result is rebuilt from the first two named
                // segments: "/Volumes/Untitled/123" gives "/Volumes/Untitled", and
                // "/Volumes/Untitled" also splits into three parts and comes back unchanged.
                if (splits.Length >= 3)                     //三个参数的时候截取前两个
                {                                           //4个就是/Volumes/Untitled/123/
                    driveLetter = "/" + splits[1] + "/" + splits[2];
                }
                else
                    driveLetter = driveLetter;              //只有2个就是/Volumes/Untitled
            }

            // Input with neither ':' nor '/' is returned trimmed, without a single trailing
            // backslash.
            return driveLetter;
        }

        /// <summary>
        /// Runs SELECT * FROM className, with className placed directly in the query text, and
        /// returns one dictionary per WMI instance. Each dictionary holds only the requested
        /// properties, with null values stored as empty strings.
        /// </summary>
        public static List<Dictionary<string, string>> GetWmiClassInfos(string className,List<string> propertyNames)
        {
            List<Dictionary<string, string>> retWmiClassInfos = new List<Dictionary<string, string>>();

            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM " + className);
            ManagementObjectCollection collection = searcher.Get();
            if ((collection.Count ) > 0)
            {
                foreach (ManagementObject dev in collection)
                {
                    var dict = new Dictionary<string, string>();

                    foreach (var prop in propertyNames)
                    {
                        dict.Add(prop, dev[prop]?.ToString() ?? "");
                    }

                    // With an empty propertyNames list no dictionary is added, so the result is
                    // empty even when instances exist.
                    if (dict.Count > 0)
                    {
                        retWmiClassInfos.Add(dict);
                    }
                }
            }

            return retWmiClassInfos;
        }

        /// <summary>
        /// Builds one DiskInfo per Win32_DiskDrive row through DiskInfo.FromWMIDiskDrive, then sets
        /// its identity, media and interface types and vendor from the same row's Model, MediaType,
        /// InterfaceType and Manufacturer strings.
        /// </summary>
        static List<DiskInfo> getDiskInfos()
        {
            var wmiDisks = GetWmiClassInfos("win32_diskdrive",
                new List<string>() {"Index", "SerialNumber", "Size", "Signature", "Model", "MediaType", "InterfaceType", "Manufacturer"});

            var disks = GetDiskInfos();

            // Gathers the distinct drive roots of the mounted drives from GetDiskInfos; the
            // Contains check skips repeated roots.
            List<string> diskWholeLetters = new List<string>();
            foreach (var disk in disks)
            {
                var wholeLetter = GetWholeDriveLetter(disk.MountPoint.ToString());
                if (!diskWholeLetters.Contains(wholeLetter))
                    diskWholeLetters.Add(wholeLetter);
            }

            List<DiskInfo> retDisks = new List<DiskInfo>();
            foreach (var wmiDisk in wmiDisks)
            {
                DiskInfo retDisk;
                DiskInfo.FromWMIDiskDrive(wmiDisk, out retDisk);
                // The Model text is split on spaces, and the first word that GetDiskTypeFromString
                // recognizes decides the type.
                retDisk.IndentityType = GetDiskTypeFromString(wmiDisk["Model"].Split(' ').ToList());
                retDisk.MediaType = GetMediaTypeFromString(wmiDisk["MediaType"]);
                retDisk.InterfaceType = GetInterfaceTypeFromString(wmiDisk["InterfaceType"]);
                // GetWmiClassInfos stores a null property as an empty string, so Trim never
                // receives null here.
                retDisk.Vendor = wmiDisk["Manufacturer"].Trim();
                retDisks.Add(retDisk);
            }

            return retDisks;
        }

        // Win32_DiskDrive doesn't work on Mono.
        public static List<PartitionInfo> GetPartitionInfosWithOutDisk()
        {
            return new List<PartitionInfo>();
        }
        
        /// <summary>
        /// Maps each physical disk index to the partition indices found on it, using the
        /// Win32_DiskDriveToDiskPartition association rows.
        /// </summary>
        private static Dictionary<int, List<int>> getDiskPartitionIndexMap()
        {
            var wmiLogicalDisks = GetWmiClassInfos("win32_diskdrivetodiskpartition", new List<String>() { "Antecedent", "Dependent" });
            Dictionary<int, List<int>> retMap = new Dictionary<int, List<int>>();
            // The pattern matches the last number in the text, the disk index at the end of
            // Antecedent ("...PHYSICALDRIVE12") and the partition index after "Partition #".
            Regex digitRegex = new Regex("\\d+", RegexOptions.RightToLeft);

            foreach (var logicalDisk in wmiLogicalDisks)
            {
                var diskIndex = digitRegex.Match(logicalDisk["Antecedent"]).Value;
                var diskIdxInt = int.Parse(diskIndex);
                // Only the text after the first comma is searched, so for a partition named like
                // "Disk #0, Partition #1" the right-to-left match takes the partition number 1 and
                // not the disk number.
                var partitionIndex = digitRegex.Match(logicalDisk["Dependent"].Split(',')[1]).Value;
                var partitionIdxInt = int.Parse(partitionIndex);

                // Rows that repeat a disk index add to the same list, in row order.
                if (retMap.ContainsKey(diskIdxInt))
                {
                    retMap[diskIdxInt].Add(partitionIdxInt);
                }
                else
                {
                    retMap.Add(diskIdxInt, new List<int>(){partitionIdxInt});
                }

            }

            return retMap;
        }

        /// <summary>
        /// Maps each logical disk's DeviceID, such as "C:", to a PointF with the total size in X
        /// and the free space in Y. The values are stored as float, whose steps near 1e9 are 64
        /// bytes apart, so 1,000,000,001 is held as 1,000,000,000.
        /// </summary>
        private static Dictionary<string, PointF> getDriveSizes()
        {
            Dictionary<string, PointF> sizeDict = new Dictionary<string, PointF>();
            var wmiLogicalDisks = GetWmiClassInfos("win32_logicaldisk", new List<string>() { "DeviceID", "Size", "FreeSpace" });
            foreach (var logicalDisk in wmiLogicalDisks)
            {
                string driveLetter = logicalDisk["DeviceID"];
                PointF sizes = new PointF();
                // A drive with no media reports empty sizes, which are kept as zero.
                sizes.X = long.TryParse(logicalDisk["Size"], out var size) ? size : 0;
                sizes.Y = long.TryParse(logicalDisk["FreeSpace"], out var freeSpace) ? freeSpace : 0;
                // Add throws if a DeviceID repeats.
                sizeDict.Add(driveLetter, sizes);
            }

            return sizeDict;
        }

        /// <summary>
        /// Creates a DiskInfo from the row's DeviceID and returns true in every case.
        /// </summary>
        private static bool setDiskInfoDeviceID(Dictionary<string, string> wmiLogicalDisk, out DiskInfo diskInfo)
        {
            diskInfo = new DiskInfo(wmiLogicalDisk["DeviceID"]);

            return true;
        }

        /// <summary>
        /// Returns the type of the first lowercased word that matches a case, without looking at
        /// later words; if no word matches, the result is Unknown. For example, "Generic", "USB",
        /// "Device" gives MemoryStick from "generic" before "usb" is checked.
        /// </summary>
        private static DiskType GetDiskTypeFromString(List<string> strings)
        {
            foreach (var str in strings)
            {
                switch (str.ToLower())
                {
                    case "sdcard":
                    case "sd":
                    case "mobile":
                    case "holder":
                        return DiskType.CompactFlash; // SD Card

                    case "fixed":
                        return DiskType.FayaMode; 

                    case "compactflash": 
                        return DiskType.CompactFlash;

                    case "generic":
                        return DiskType.MemoryStick;

                    case "usb":
                        return DiskType.Usb2;

                    // Internal Hard Drive
                    case "internal":
                        return DiskType.Ide;

                    // Network
                    case "network":
                        return DiskType.Floppy;

                    // Dvd
                    case "cd-rom":
                    case "remoting":
                    case "namenode":
                    case "proxy":
                    case "aggregator":
                    case "hcatalog":
                    case "datanode":
                    case "nodemanager":
                    case "resourcemanager":
                    case "qtintegration":
                        return DiskType.Dvd;
                }
            }

            return DiskType.Unknown;
        }

        /// <summary>
        /// Compares the WMI MediaType text exactly, including case; any other text, empty included,
        /// gives UnknownMedium.
        /// </summary>
        private static MediaType GetMediaTypeFromString(string str)
        {
            switch (str)
            {
                case "Removable Media":
                   return MediaType.RemovableMedia;
                case "Fixed Media":
                case "External hard disk media":
                    return MediaType.FixedMedia;
                default:
                    return MediaType.UnknownMedium;
            }
        }

        /// <summary>
        /// Converts the InterfaceType text with ConvertUtility.ToEnum, which decides how text with
        /// no matching member is handled.
        /// </summary>
        private static InterfaceType GetInterfaceTypeFromString(string str)
        {
            return ConvertUtility.ToEnum<InterfaceType>(str);
        }

        public static void GetVolumeInfo()
        {
        }
    }
}
