using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DuplicateFileDeleter.BLL.PreviewSupport;
using DuplicateFileDeleter.Controls;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Helper;
using Xunit;

namespace DuplicateFileDeleter.Tests
{
    public class PreviewTests
    {
        private static string TempFile(string extension)
        {
            // The GUID gives every call its own file name.
            return Path.Combine(Path.GetTempPath(), "preview-" + Guid.NewGuid().ToString("N") + extension);
        }

        [Fact]
        public void TextPreviewShowsTheFileInPagesOfLines()
        {
            string path = TempFile(".txt");
            // With 200 lines to a page, 450 lines give pages 0–199, 200–399 and 400–449.
            File.WriteAllLines(path, Enumerable.Range(0, 450).Select(i => "line " + i));
            try
            {
                List<string> lines = TxtPaging.ReadLines(path);
                Assert.Equal(3, TxtPaging.PageCount(lines.Count));
                string[] last = TxtPaging.GetPage(lines, 2).Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                // Fifty pieces means no line break follows the last line of the page.
                Assert.Equal(50, last.Length);
                Assert.Equal("line 400", last[0]);
                // A file with no lines still has one page.
                Assert.Equal(1, TxtPaging.PageCount(0));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void TextEncodingComesFromTheByteOrderMarkElseFromValidUtf8()
        {
            string path = TempFile(".txt");
            try
            {
                // Encoding.Unicode writes a byte order mark. The BOM-less UTF-8 write next can
                // only be recognised by checking that the bytes are valid UTF-8.
                File.WriteAllText(path, "größe\r\n文件", Encoding.Unicode);
                Assert.Equal(new[] { "größe", "文件" }, TxtPaging.ReadLines(path));
                File.WriteAllText(path, "größe\r\n文件", new UTF8Encoding(false));
                Assert.Equal(new[] { "größe", "文件" }, TxtPaging.ReadLines(path));
            }
            finally
            {
                File.Delete(path);
            }
            Assert.False(TxtPaging.IsUTF8Bytes(new byte[] { 0xC4, 0xE3, 0xBA, 0xC3 })); // "你好" in GBK
            Assert.False(TxtPaging.IsUTF8Bytes(new byte[] { 0xC0, 0x80 })); // overlong form
            Assert.True(TxtPaging.IsUTF8Bytes(new byte[] { 0x61, 0xE6, 0x96 })); // sample cut inside a character
        }

        [Fact]
        public void ImageTypeAndSizeComeFromTheExtensionAndTheFileHeader()
        {
            Assert.Equal(ImageType.Png, ".PNG".GetImageType());
            // The extension is matched without regard to case, and the leading dot is optional.
            Assert.Equal(ImageType.BitMap, "jpg".GetImageType());
            Assert.Equal(ImageType.FreeImage, ".pcx".GetImageType());
            Assert.Equal(ImageType.CantSupport, ".txt".GetImageType());
            var formats = new Dictionary<string, System.Drawing.Imaging.ImageFormat>
            {
                { ".png", System.Drawing.Imaging.ImageFormat.Png },
                { ".jpg", System.Drawing.Imaging.ImageFormat.Jpeg },
                { ".gif", System.Drawing.Imaging.ImageFormat.Gif },
                { ".bmp", System.Drawing.Imaging.ImageFormat.Bmp },
            };
            foreach (var format in formats)
            {
                string path = TempFile(format.Key);
                try
                {
                    // A non-square size catches width and height being swapped.
                    using (var bitmap = new System.Drawing.Bitmap(37, 21))
                    {
                        bitmap.Save(path, format.Value);
                    }
                    Assert.Equal(new System.Windows.Size(37, 21), path.GetImageSize());
                }
                finally
                {
                    File.Delete(path);
                }
            }
        }

        [Fact]
        public void AnImageFileWithoutAReadableHeaderHasAnEmptySize()
        {
            string path = TempFile(".jpg");
            try
            {
                // The file is too short to hold an image size, so the header cannot be read.
                File.WriteAllBytes(path, new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 0x00, 0x10, 0x4A });
                Assert.Equal(default(System.Windows.Size), path.GetImageSize());
                // This path was never written, and a missing file still yields an empty size.
                Assert.Equal(default(System.Windows.Size), TempFile(".png").GetImageSize());
                // An extension with no image type yields an empty size.
                Assert.Equal(default(System.Windows.Size), path.Replace(".jpg", ".doc").GetImageSize());
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
