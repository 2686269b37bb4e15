/*
 * Holds a block count, a per-block length and a start offset, and derives TotolSize from the count
 * and length. The two-argument constructor sets only Count and Length and leaves Start at zero.
 */
namespace DuplicateFileDeleter.Models
{
    public class BlockInfo
    {
        private uint _count;

        /// <summary>
        /// 块数量
        /// </summary>
        public uint Count
        {
            get { return _count; }
            set { _count = value; }
        }

        private ulong _length;

        public BlockInfo()
        {
        }

        public BlockInfo(uint count, ulong length)
        {
            Count = count;
            Length = length;
        }

        /// <summary>
        /// 块起点 (offset in the file)
        /// </summary>
        public ulong Start { get; set; }

        /// <summary>
        /// 块大小
        /// </summary>
        public ulong Length
        {
            get { return _length; }
            set { _length = value; }
        }

        public ulong TotolSize
        {
            // Count 3 and Length 100 give (3 - 1) * 100 = 200, while a Count of 0 or 1 gives 1 *
            // Length.
            get { return (Count > 1 ? Count - 1 : 1) * Length; }
        }
    }
}
