// Stand-in for the Windows Shell32 COM objects (Shell, Folder, FolderItem, ShellLinkObject) the program
// uses to read shortcut targets: it reads the .lnk file itself (Shell Link binary format).
using System;
using System.IO;
using System.Text;

namespace Shell32
{
    public class Shell
    {
        /// <summary>The folder at <paramref name="dir"/>, or null when it does not exist.</summary>
        public Folder NameSpace(object dir)
        {
            var path = dir as string;
            return Directory.Exists(path) ? new Folder(path) : null;
        }
    }

    public class Folder
    {
        private readonly string _path;

        public Folder(string path) { _path = path; }

        /// <summary>The item named <paramref name="name"/> in this folder, or null when there is none.</summary>
        public FolderItem ParseName(string name)
        {
            var full = System.IO.Path.Combine(_path, name);
            return File.Exists(full) || Directory.Exists(full) ? new FolderItem(full) : null;
        }
    }

    public class FolderItem
    {
        public FolderItem(string path) { Path = path; }

        public string Path { get; }

        /// <summary>True for a shell link (.lnk) file.</summary>
        public bool IsLink => File.Exists(Path) && string.Equals(System.IO.Path.GetExtension(Path), ".lnk", StringComparison.OrdinalIgnoreCase);

        public object GetLink => IsLink ? new ShellLinkObject(Path) : null;
    }

    public class ShellLinkObject
    {
        public ShellLinkObject(string linkFile) { Path = ReadTarget(linkFile); }

        /// <summary>The target the link points at; empty when the file holds none.</summary>
        public string Path { get; }

        private static string ReadTarget(string linkFile)
        {
            var data = File.ReadAllBytes(linkFile);
            if (data.Length < 0x4C || BitConverter.ToInt32(data, 0) != 0x4C) return string.Empty;
            var flags = BitConverter.ToInt32(data, 0x14);
            var pos = 0x4C;
            if ((flags & 0x1) != 0) pos += 2 + BitConverter.ToUInt16(data, pos);      // HasLinkTargetIDList
            if ((flags & 0x2) != 0)                                                    // HasLinkInfo
            {
                var info = pos;
                var infoFlags = BitConverter.ToInt32(data, info + 8);
                if ((infoFlags & 0x1) != 0)                                            // VolumeIDAndLocalBasePath
                {
                    var headerSize = BitConverter.ToInt32(data, info + 4);
                    string basePath, suffix;
                    if (headerSize >= 0x24)
                    {
                        basePath = ReadUnicodeZ(data, info + BitConverter.ToInt32(data, info + 0x1C));
                        suffix = ReadUnicodeZ(data, info + BitConverter.ToInt32(data, info + 0x20));
                    }
                    else
                    {
                        basePath = ReadAnsiZ(data, info + BitConverter.ToInt32(data, info + 0x10));
                        suffix = ReadAnsiZ(data, info + BitConverter.ToInt32(data, info + 0x18));
                    }
                    return basePath + suffix;
                }
                pos += BitConverter.ToInt32(data, info);
            }
            // No local path: the relative path in the string data, taken from the link's folder.
            var unicode = (flags & 0x80) != 0;
            if ((flags & 0x4) != 0) pos = SkipString(data, pos, unicode);               // HasName
            if ((flags & 0x8) == 0) return string.Empty;                               // HasRelativePath
            var count = BitConverter.ToUInt16(data, pos);
            var relative = unicode ? Encoding.Unicode.GetString(data, pos + 2, count * 2) : Encoding.Default.GetString(data, pos + 2, count);
            return System.IO.Path.GetFullPath(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(linkFile), relative));
        }

        private static int SkipString(byte[] data, int pos, bool unicode) => pos + 2 + BitConverter.ToUInt16(data, pos) * (unicode ? 2 : 1);

        private static string ReadAnsiZ(byte[] data, int start)
        {
            var end = Array.IndexOf(data, (byte)0, start);
            return Encoding.Default.GetString(data, start, (end < 0 ? data.Length : end) - start);
        }

        private static string ReadUnicodeZ(byte[] data, int start)
        {
            var end = start;
            while (end + 1 < data.Length && (data[end] != 0 || data[end + 1] != 0)) end += 2;
            return Encoding.Unicode.GetString(data, start, end - start);
        }
    }
}
