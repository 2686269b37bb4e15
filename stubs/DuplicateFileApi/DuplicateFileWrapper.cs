// Stand-in for the native similar-photo engine DuplicateFileApi.DuplicateFileWrapper: finds the pictures under the
// folders, decodes each one small with System.Drawing, takes a 64-bit difference hash and its mean colour, and reports
// each group of pictures whose similarity reaches the threshold (in percent).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;

namespace DuplicateFileApi
{
    /// <summary>Progress of a scan: pictures done, pictures found, the picture being read.</summary>
    public struct StructProgressData
    {
        public int Current;
        public int Total;
        public string FilePath;
    }

    /// <summary>One group of similar pictures.</summary>
    public struct StructImageData
    {
        public int GroupIndex;
        public string[] FilePaths;
    }

    public delegate void ScanProgressHandler(object sender, StructProgressData progress, int index);

    public delegate void ImageScannedHandler(object sender, StructImageData imageData);

    public class DuplicateFileWrapper
    {
        private static readonly HashSet<string> ImageExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            ".jpg", ".jpeg", ".jpe", ".png", ".bmp", ".gif", ".tif", ".tiff", ".ico"
        };

        private volatile bool _stop;

        public event ScanProgressHandler ScanProgress;

        public event ImageScannedHandler ImageScanned;

        public void Stop()
        {
            _stop = true;
        }

        /// <summary>
        /// Scans on the calling thread and returns when done or stopped. maxSize/minSize of 0 set no limit.
        /// </summary>
        public void Scan(List<string> scanDirects, double similarity, bool isNeedColor, long maxSize, long minSize, List<string> exceptDirects, bool isFilterHidden)
        {
            var files = new List<string>();
            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (string dir in scanDirects)
                Collect(new DirectoryInfo(dir), files, seen, exceptDirects ?? new List<string>(), isFilterHidden, maxSize, minSize);

            var prints = new List<KeyValuePair<string, ulong>>();
            var colours = new List<int[]>();
            for (int i = 0; i < files.Count && !_stop; i++)
            {
                ScanProgress?.Invoke(this, new StructProgressData { Current = i + 1, Total = files.Count, FilePath = files[i] }, i);
                try
                {
                    prints.Add(new KeyValuePair<string, ulong>(files[i], Fingerprint(files[i], out int[] colour)));
                    colours.Add(colour);
                }
                catch (Exception)
                {
                    // not a picture GDI+ can read: skipped
                }
            }

            int[] parent = Enumerable.Range(0, prints.Count).ToArray();
            Func<int, int> root = null;
            root = x => parent[x] == x ? x : (parent[x] = root(parent[x]));
            for (int a = 0; a < prints.Count && !_stop; a++)
            {
                for (int b = a + 1; b < prints.Count; b++)
                {
                    double percent = 100.0 * (64 - BitCount(prints[a].Value ^ prints[b].Value)) / 64;
                    if (isNeedColor)
                        percent = Math.Min(percent, 100.0 - 100.0 * colours[a].Zip(colours[b], (x, y) => Math.Abs(x - y)).Max() / 255);
                    if (percent >= similarity)
                        parent[root(b)] = root(a);
                }
            }

            int groupIndex = 0;
            foreach (var group in Enumerable.Range(0, prints.Count).GroupBy(root).Where(g => g.Count() > 1))
            {
                if (_stop)
                    return;
                ImageScanned?.Invoke(this, new StructImageData { GroupIndex = groupIndex++, FilePaths = group.Select(i => prints[i].Key).ToArray() });
            }
        }

        private void Collect(DirectoryInfo dir, List<string> files, HashSet<string> seen, List<string> exceptDirects, bool isFilterHidden, long maxSize, long minSize)
        {
            if (_stop || exceptDirects.Any(e => IsSameOrUnder(dir.FullName, e)))
                return;
            try
            {
                foreach (FileInfo file in dir.EnumerateFiles())
                {
                    if (!ImageExtensions.Contains(file.Extension) || (isFilterHidden && (file.Attributes & FileAttributes.Hidden) != 0)
                        || (minSize > 0 && file.Length < minSize) || (maxSize > 0 && file.Length > maxSize))
                        continue;
                    if (seen.Add(file.FullName))
                        files.Add(file.FullName);
                }
                foreach (DirectoryInfo sub in dir.EnumerateDirectories())
                {
                    if (!isFilterHidden || (sub.Attributes & FileAttributes.Hidden) == 0)
                        Collect(sub, files, seen, exceptDirects, isFilterHidden, maxSize, minSize);
                }
            }
            catch (Exception ex) when (ex is UnauthorizedAccessException || ex is IOException)
            {
                // a folder that cannot be read is left out
            }
        }

        private static bool IsSameOrUnder(string path, string folder)
        {
            string p = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string f = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return p.StartsWith(f, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Difference hash: the picture shrunk to 9x8 grey cells (each the mean of 8x8 pixels of a 72x64 copy), one bit
        /// per cell brighter than its right neighbour; colour is the mean red, green and blue.
        /// </summary>
        private static ulong Fingerprint(string path, out int[] colour)
        {
            var cells = new double[9, 8, 3];
            using (var stream = File.OpenRead(path))
            using (var image = Image.FromStream(stream, false, true))
            using (var small = new Bitmap(72, 64))
            {
                using (var g = Graphics.FromImage(small))
                {
                    g.InterpolationMode = InterpolationMode.HighQualityBilinear;
                    g.DrawImage(image, new Rectangle(0, 0, 72, 64));
                }
                for (int y = 0; y < 64; y++)
                {
                    for (int x = 0; x < 72; x++)
                    {
                        Color c = small.GetPixel(x, y);
                        cells[x / 8, y / 8, 0] += c.R;
                        cells[x / 8, y / 8, 1] += c.G;
                        cells[x / 8, y / 8, 2] += c.B;
                    }
                }
            }
            ulong hash = 0;
            colour = new int[3];
            for (int y = 0; y < 8; y++)
            {
                for (int x = 0; x < 8; x++)
                {
                    hash = (hash << 1) | (Grey(cells, x, y) > Grey(cells, x + 1, y) ? 1UL : 0UL);
                    for (int c = 0; c < 3; c++)
                        colour[c] += (int)(cells[x, y, c] / 64 / 64);
                }
            }
            return hash;
        }

        private static double Grey(double[,,] cells, int x, int y)
        {
            return 0.299 * cells[x, y, 0] + 0.587 * cells[x, y, 1] + 0.114 * cells[x, y, 2];
        }

        private static int BitCount(ulong v)
        {
            int n = 0;
            for (; v != 0; v &= v - 1)
                n++;
            return n;
        }
    }
}
