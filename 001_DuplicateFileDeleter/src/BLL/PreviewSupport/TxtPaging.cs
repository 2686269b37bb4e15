using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace DuplicateFileDeleter.BLL.PreviewSupport
{
    /// <summary>
    /// Reads a text file for the text preview and cuts it into pages of lines.
    /// </summary>
    public static class TxtPaging
    {
        /// <summary>
        /// Lines shown on one page of the text preview.
        /// </summary>
        public const int LinesPerPage = 200;

        /// <summary>
        /// The encoding of the text in the stream: from its byte order mark, else UTF-8 when the
        /// bytes are valid UTF-8, else the system's ANSI code page. The stream is read from its start.
        /// </summary>
        public static Encoding GetEncoding(Stream fs)
        {
            byte[] head = new byte[4096];
            fs.Position = 0;
            int count = fs.Read(head, 0, head.Length);
            fs.Position = 0;
            if (count >= 3 && head[0] == 0xEF && head[1] == 0xBB && head[2] == 0xBF)
                return Encoding.UTF8;
            if (count >= 2 && head[0] == 0xFF && head[1] == 0xFE)
                return Encoding.Unicode;
            if (count >= 2 && head[0] == 0xFE && head[1] == 0xFF)
                return Encoding.BigEndianUnicode;
            byte[] data = new byte[count];
            Array.Copy(head, data, count);
            return IsUTF8Bytes(data) ? new UTF8Encoding(false) : Encoding.Default;
        }

        /// <summary>
        /// True when the bytes are UTF-8 without a byte order mark. A sequence cut off at the end
        /// of the sample still counts as UTF-8.
        /// </summary>
        public static bool IsUTF8Bytes(byte[] data)
        {
            int follow = 0;
            foreach (byte b in data)
            {
                if (follow > 0)
                {
                    if ((b & 0xC0) != 0x80)
                        return false;
                    follow--;
                }
                else if (b >= 0x80)
                {
                    if ((b & 0xE0) == 0xC0 && b >= 0xC2)
                        follow = 1;
                    else if ((b & 0xF0) == 0xE0)
                        follow = 2;
                    else if ((b & 0xF8) == 0xF0 && b <= 0xF4)
                        follow = 3;
                    else
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Every line of the file, decoded with <see cref="GetEncoding"/>. The file may be open
        /// elsewhere for writing.
        /// </summary>
        public static List<string> ReadLines(string path)
        {
            var lines = new List<string>();
            using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(fs, GetEncoding(fs)))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                    lines.Add(line);
            }
            return lines;
        }

        /// <summary>
        /// Number of pages; an empty text still has one (empty) page.
        /// </summary>
        public static int PageCount(int lineCount)
        {
            return Math.Max(1, (lineCount + LinesPerPage - 1) / LinesPerPage);
        }

        /// <summary>
        /// The text of page <paramref name="index"/> (from 0).
        /// </summary>
        public static string GetPage(IList<string> lines, int index)
        {
            return string.Join(Environment.NewLine, lines.Skip(index * LinesPerPage).Take(LinesPerPage));
        }
    }
}
