/*
 * Defines protobuf-net data contracts for disk entries and NAS status, and a hand-written byte
 * codec for storage ranges. DiskFile carries the serialized fields and overrides DiskBase's size,
 * time and path properties only to attach protobuf tags. StorageInfo.Compress splits offset, start
 * and size with SplitValue into a header nibble, a byte count and little-endian bytes, then packs
 * them behind three header bytes and a trailing 138. UnCompress reads the same layout back with
 * ReadValue and reports how many bytes it consumed. Both methods must keep the same header layout,
 * byte order, 4095 divisor and trailing marker.
 */
using System.Collections.Generic;
using ProtoBuf;
using System.Linq;
using System.Diagnostics;
using System;

namespace DuplicateFileDeleter.Models.DiskModels {
    /// <summary>
    /// DiskBase carries no ProtoMember tags of its own. protobuf-net writes only tagged members, so
    /// Id, ParentId, FileName, MountPoint, IsFolder, IsTypeFolder and IsChecked are not part of the
    /// serialized form. Only the virtual members that DiskFile overrides with tags are written.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute]
    public abstract class DiskBase {
        //数据Model层应该是叶子节点，一定只保存有原始数据类型，不能引用其他model
        public int Id {
            get; set;
        }
        public int ParentId {
            get; set;
        }
        protected string _fileName;
        public string FileName {
            get; set;
        }

        public string MountPoint {
            get; set;
        }
        /// <summary>
        /// Virtual so a subclass can override it and attach its own protobuf tag and format.
        /// </summary>
        public virtual string FullPath {
            get; set;
        }
        public virtual ulong? Size {
            get; set;
        }
        public virtual long? Create_time {
            get; set;
        }
        public virtual long? Modify_time {
            get; set;
        }
        public bool IsFolder {
            get; set;
        }

        public bool IsTypeFolder {
            get; set;
        }

        public bool? IsChecked {
            get; set;
        }
    }

    /// <summary>
    /// Each field uses FixedSize, so each int is written as a 4-byte fixed32 value rather than a
    /// varint.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute]
    public class NASCommon {
        [ProtoBuf.ProtoMember(1, DataFormat = DataFormat.FixedSize)]
        public int Status
        {
            get; set;
        }
        [ProtoBuf.ProtoMember(2, DataFormat = DataFormat.FixedSize)]
        public int Errcode
        {
            get; set;
        }
        [ProtoBuf.ProtoMember(3, DataFormat = DataFormat.FixedSize)]
        public int Progress
        {
            get; set;
        }
    }

    [ProtoBuf.ProtoContractAttribute]
    [ProtoBuf.ProtoInclude(8, typeof(DiskFile))]
    public class DiskDataWrapper
    {
        [ProtoBuf.ProtoMember(6)]
        public string Uuid { get; set; }

        [ProtoBuf.ProtoMember(7)]
        public List<DiskFile> File_list { get; set; }
    }

    /// <summary>
    /// 文件
    /// </summary>
    [ProtoBuf.ProtoContractAttribute]
    [ProtoBuf.ProtoInclude(21, typeof(StorageInfo))]
    public class DiskFile : DiskBase {
        /// <summary>
        /// Tags here must stay unique within DiskFile and must not change, or data written earlier
        /// will be read into the wrong members.
        /// </summary>
        [ProtoBuf.ProtoMember(3)]
        public bool IsExist {
            get; set;
        }

        [ProtoBuf.ProtoMember(4)]
        public bool IsLostLocation {
            get; set;
        }

        [ProtoBuf.ProtoMember(6)]
        public string TempFullPath {
            get; set;
        }

        [ProtoBuf.ProtoMember(7)]
        public string SourcePath {
            get; set;
        }

        /// <summary>
        /// FixedSize on these overrides writes size and times as 8-byte fixed64 values. A null
        /// nullable value is left out of the output.
        /// </summary>
        [ProtoBuf.ProtoMember(8, DataFormat = DataFormat.FixedSize)]
        public override ulong? Size {
            get; set;
        }

        [ProtoBuf.ProtoMember(9, DataFormat = DataFormat.FixedSize)]
        public override long? Create_time {
            get; set;
        }

        [ProtoBuf.ProtoMember(10, DataFormat = DataFormat.FixedSize)]
        public override long? Modify_time {
            get; set;
        }

        /// <summary>
        /// Has no tag, so it is not serialized and comes back as 0 after a protobuf round trip.
        /// </summary>
        public int ParentTypeId {
            get; set;
        }

        [ProtoBuf.ProtoMember(14)]
        public string TagName {
            get; set;
        }

        [ProtoBuf.ProtoMember(18)]
        public override string FullPath {
            get; set;
        }
    }

    /// <summary>
    /// Serialized by protobuf as three fixed64 fields, and separately packed by the
    /// Compress/UnCompress codec below, which does not use protobuf.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute]
    public class StorageInfo {
        [ProtoBuf.ProtoMember(1, DataFormat = DataFormat.FixedSize)]
        public ulong Offset {
            get; set;
        }

        [ProtoBuf.ProtoMember(2, DataFormat = DataFormat.FixedSize)]
        public ulong Start {
            get; set;
        }

        [ProtoBuf.ProtoMember(3, DataFormat = DataFormat.FixedSize)]
        public ulong Size {
            get; set;
        }

        /// <summary>
        /// Output is three header bytes (offset, start, size), then the size, start and offset
        /// bytes in reverse order, then a trailing byte 138. A null storage becomes the single byte 0.
        /// </summary>
        public static byte[] Compress (StorageInfo storage) {
            // A null storage becomes the single byte {0}. UnCompress reads a 0 first byte as null
            // and reports 1 byte consumed.
            if (storage == null) {
                return Enumerable.Repeat<byte>(0, 1).ToArray();
            } else {
                byte header, startHeader, sizeHeader, offsetHigh, startHigh, offsetLength, startLength;
                byte[] offsetBytes, startBytes;
                // Each part is (top 4 bits of value % 4095, byte count 1 to 5, bytes). Example:
                // Offset 10000 gives (7, 2, {18, 2}), Start 0 gives (0, 1, {0}) and Size 5 gives
                // (0, 1, {5}).
                Tuple<byte, byte, byte[]> offsetParts = SplitValue(storage.Offset);
                Tuple<byte, byte, byte[]> startParts = SplitValue(storage.Start);
                Tuple<byte, byte, byte[]> sizeParts = SplitValue(storage.Size);
                offsetHigh = offsetParts.Item1;
                offsetLength = offsetParts.Item2;
                offsetBytes = offsetParts.Item3;
                startHigh = startParts.Item1;
                startLength = startParts.Item2;
                startBytes = startParts.Item3;
                // Each header byte holds the top bits of one remainder in bits 0 to 3. The byte
                // counts are OR-ed into bits 4 to 6 when the result list is built.
                header = offsetHigh;
                startHeader = startHigh;
                sizeHeader = sizeParts.Item1;
                byte[] sizeBytes = sizeParts.Item3;
                // Size, start and offset are concatenated here and reversed at the end. Offset's
                // bytes therefore come first in the output and are followed by start's and then
                // size's, each reversed, which is the order UnCompress reads them in.
                byte[] payload = sizeBytes.Concat(startBytes).Concat(offsetBytes).ToArray();
                int lastIndex = payload.Count() - 1;
                System.Diagnostics.Debug.Assert(offsetHigh <= 0b1111, "a too big: " + offsetHigh);
                System.Diagnostics.Debug.Assert(startHigh <= 0b1111, "b too big: " + startHigh);
                System.Diagnostics.Debug.Assert(offsetBytes.Count() <= 5, "c too big: " + offsetBytes.Count());
                System.Diagnostics.Debug.Assert(startBytes.Count() <= 5, "d too big: " + startBytes.Count());
                System.Diagnostics.Debug.Assert(lastIndex <= 0b11111, "l too big: " + lastIndex);
                // Header bytes fall in 16 to 95, since the count is 1 to 5 in bits 4 to 6 and the
                // high nibble is at most 15. A header can never be 0 or 138, the values UnCompress
                // treats as a null record. For the example the headers are 39 (7 | 2 << 4), 16 and
                // 16.
                var result = new List<byte>() {
                    (header |= (byte)((offsetLength & 0b111) << 4)),
                    (startHeader |= (byte)((startLength & 0b111) << 4)),
                    (sizeHeader |= (byte)((sizeParts.Item2 & 0b111) << 4))
                };
                // For the example the payload {5, 0, 18, 2} becomes {2, 18, 0, 5}, so the whole
                // record is {39, 16, 16, 2, 18, 0, 5, 138}, 8 bytes.
                result.AddRange(payload.AsEnumerable().Reverse());
                result.Add(Convert.ToByte(138));
                //0b10001010
                return result.ToArray();
            }
        }

        /// <summary>
        /// Decodes one record starting at data[offset]. Item1 is how many bytes were consumed, so a
        /// caller can step to the next record that follows in the same array.
        /// </summary>
        public static Tuple<byte, StorageInfo> UnCompress (byte[] data, int offset) {
            if (data == null) {
                return Tuple.Create(Convert.ToByte(1), (StorageInfo)null);
            } else {
                byte first, second, third;
                first = data[offset];
                // A 0 byte is the null record written by Compress, and it takes one byte.
                if (data[offset] == 0) {
                    return Tuple.Create(Convert.ToByte(1), (StorageInfo)null);
                } else {
                    // A lone 138 is also read as a null record of one byte. Header bytes from
                    // Compress never equal 138.
                    if (first != 138) {
                        second = data[offset + 1];
                        third = data[offset + 2];
                        byte offsetHigh, startHigh, sizeHigh, offsetCount, startCount, sizeCount, offsetRead, startRead, sizeRead, marker;
                        byte[] offsetBytes, startBytes, sizeBytes;
                        // Bits 0 to 3 of each header byte are the top bits of the remainder. Bits 4
                        // and up give how many bytes follow.
                        offsetHigh = Convert.ToByte(Convert.ToUInt16(first) & 0b1111);
                        startHigh = Convert.ToByte(Convert.ToUInt16(second) & 0b1111);
                        sizeHigh = Convert.ToByte(Convert.ToUInt16(third) & 0b1111);
                        // The mask keeps bits 4 to 9 of the widened byte. A header from Compress
                        // has nothing above bit 6, so this yields the byte count. For 39 it is 32
                        // >> 4 = 2.
                        offsetCount = Convert.ToByte((Convert.ToUInt16(first) & 0b1111110000) >> 4);
                        startCount = Convert.ToByte((Convert.ToUInt16(second) & 0b1111110000) >> 4);
                        sizeCount = Convert.ToByte((Convert.ToUInt16(third) & 0b1111110000) >> 4);
                        // Each value's bytes were written reversed, so they are turned back here.
                        offsetBytes = data.Skip(offset + 3).Take(offsetCount).Reverse().ToArray();
                        startBytes = data.Skip(offset + 3 + offsetBytes.Count()).Take(startCount).Reverse().ToArray();
                        sizeBytes = data.Skip(offset + 3 + offsetBytes.Count() + startBytes.Count()).Take(sizeCount).Reverse().ToArray();
                        offsetRead = (byte)offsetBytes.Count();
                        startRead = (byte)startBytes.Count();
                        sizeRead = (byte)sizeBytes.Count();
                        // The marker position uses the counts actually read, so for the example it
                        // is data[7] = 138.
                        marker = data.Skip(offset + 3 + offsetRead + startRead + sizeRead).Take(1).First();
                        ulong offsetValue, startValue, sizeValue;
                        // The first byte is the low byte of the remainder, the rest the quotient.
                        offsetValue = (offsetRead > 1 ? ReadValue(offsetRead - 2, offsetBytes, 1) * 4095 : 0) + (ulong)(offsetHigh << 8 | offsetBytes[0]);
                        startValue = (startRead > 1 ? ReadValue(startRead - 2, startBytes, 1) * 4095 : 0) + (ulong)(startHigh << 8 | startBytes[0]);
                        sizeValue = (sizeRead > 1 ? ReadValue(sizeRead - 2, sizeBytes, 1) * 4095 : 0) + (ulong)(sizeHigh << 8 | sizeBytes[0]);
                        System.Diagnostics.Debug.Assert(marker == 138, $"i != 138: {marker}, error data: {Newtonsoft.Json.JsonConvert.SerializeObject(data)}");
                        StorageInfo storage = new StorageInfo() {
                            Offset = offsetValue,
                            Start = startValue,
                            Size = sizeValue
                        };
                        // Consumed count is 3 header bytes, plus the offset, start and size bytes,
                        // plus 1 trailing byte.
                        return Tuple.Create(Convert.ToByte(3 + offsetRead + startRead + sizeRead + 1), storage);
                    } else {
                        return Tuple.Create(Convert.ToByte(1), (StorageInfo)null);
                    }
                }
            }
        }

        /// <summary>
        /// Splits a value into a quotient by 4095 and a remainder. Returns the top bits of the
        /// remainder, the byte count and the bytes: the low byte of the remainder, then the
        /// quotient. For 10000 the quotient is 2 and the remainder 1810 (7 * 256 + 18), so this
        /// returns 7, length 2 and bytes {18, 2}. A quotient of 2^32 or more throws.
        /// </summary>
        private static Tuple<byte, byte, byte[]> SplitValue (ulong value) {
            // Dividing by 4095 keeps the remainder within 0 to 4094, which fits in 12 bits. That
            // is 4 bits in the header nibble plus one low byte. The quotient then takes 0 to 4
            // little-endian bytes.
            byte length;
            ulong quotient = value / 4095;
            if (quotient == 0) {
                length = 1;
                // Length 1 means the quotient is zero, so the value fits in the remainder alone
                // and no quotient bytes are emitted.
                return Tuple.Create(GetByte((uint)(value % 4095), 1), length, new[] { GetByte((uint)(value % 4095), 0) });
            } else if (quotient / 256 == 0) {
                length = 2;
                return Tuple.Create(GetByte((uint)(value % 4095), 1), length, new[] { GetByte((uint)(value % 4095), 0), Convert.ToByte(quotient) });
            } else if (quotient / 65536 == 0) {
                length = 3;
                return Tuple.Create(GetByte((uint)(value % 4095), 1), length, new[] { GetByte((uint)(value % 4095), 0), Convert.ToByte(quotient % 256), Convert.ToByte(quotient / 256) });
            } else if (quotient / 16777216 == 0) {
                length = 4;
                return Tuple.Create(GetByte((uint)(value % 4095), 1), length, new[] { GetByte((uint)(value % 4095), 0), Convert.ToByte(quotient % 256), Convert.ToByte(quotient % 65536 / 256), Convert.ToByte(quotient / 65536) });
            } else {
                length = 5;
                // Convert.ToByte throws OverflowException when quotient / 16777216 exceeds 255,
                // which caps the value at just under 4095 * 2^32.
                return Tuple.Create(GetByte((uint)(value % 4095), 1), length, new[] { GetByte((uint)(value % 4095), 0), Convert.ToByte(quotient % 256), Convert.ToByte(quotient % 65536 / 256), Convert.ToByte(quotient % 16777216 / 65536), Convert.ToByte(quotient / 16777216) });
            }
        }

        /// <summary>
        /// Shifts right by 8 * index and then truncates to a byte. For 1810, index 0 gives 18 and
        /// index 1 gives 7.
        /// </summary>
        private static byte GetByte (uint value, int index) {
            return (byte)(value >> index * 8);
        }

        /// <summary>
        /// Reads width + 1 bytes as a little-endian number starting at bytes[index]. UnCompress
        /// passes index 1 to skip the remainder byte and width count - 2, so 1 to 4 quotient bytes
        /// map to widths 0 to 3. Any other width throws ArgumentException.
        /// </summary>
        private static ulong ReadValue (int width, byte[] bytes, int index) {
            switch (width) {
            case 0:
                return bytes[index];
            case 1:
                return Convert.ToUInt32(bytes[index]) | (Convert.ToUInt32(bytes[index + 1]) << 8);
            case 2:
                return Convert.ToUInt32(bytes[index]) | (Convert.ToUInt32(bytes[index + 1]) << 8) | (Convert.ToUInt32(bytes[index + 2]) << 16);
            case 3:
                return Convert.ToUInt32(bytes[index]) | (Convert.ToUInt32(bytes[index + 1]) << 8) | (Convert.ToUInt32(bytes[index + 2]) << 16) | (Convert.ToUInt32(bytes[index + 3]) << 24);
            default:
                throw new ArgumentException("second should be in range: [0,3], " + width);
            }
        }
    }
}
