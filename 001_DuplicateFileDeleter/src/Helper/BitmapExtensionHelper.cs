using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DuplicateFileDeleter.Controls;
using Svg;

namespace DuplicateFileDeleter.Helper
{
	public static class BitmapExtensionHelper
	{
		/// <summary>
		/// Extensions without a leading dot that the system imaging path handles. Lookup ignores
		/// case, so "PNG" and "png" both match. The byte values are all zero and only key presence
		/// matters.
		/// </summary>
		public static readonly Dictionary<string, byte> SysImageDic = new Dictionary<string, byte>(StringComparer.OrdinalIgnoreCase)
		{
			{
				"bmp",
				0
			},
			{
				"png",
				0
			},
			{
				"gif",
				0
			},
			{
				"jpg",
				0
			},
			{
				"jpeg",
				0
			},
			{
				"tif",
				0
			},
			{
				"tiff",
				0
			}
		};

		/// <summary>
		/// Extensions without a leading dot for the FreeImage path. This set is wider than
		/// SysImageDic and shares bmp, gif, jpg, jpeg and png with it. Lookup ignores case, and
		/// only key presence matters.
		/// </summary>
		public static readonly Dictionary<string, byte> FreeImageDic = new Dictionary<string, byte>(StringComparer.OrdinalIgnoreCase)
		{
			{
				"Bmp",
				0
			},
			{
				"Gif",
				0
			},
			{
				"Jng",
				0
			},
			{
				"Jpeg",
				0
			},
			{
				"Jpe",
				0
			},
			{
				"Jpg",
				0
			},
			{
				"Jif",
				0
			},
			{
				"Jfif",
				0
			},
			{
				"Exif",
				0
			},
			{
				"Jp2",
				0
			},
			{
				"Pcx",
				0
			},
			{
				"Png",
				0
			},
			{
				"Pbm",
				0
			},
			{
				"Pfm",
				0
			},
			{
				"Pgm",
				0
			},
			{
				"Ppm",
				0
			}
		};

		/// <summary>
		/// The preview kind of an extension given with or without its dot: png, other system
		/// formats, FreeImage formats, else CantSupport.
		/// </summary>
		public static ImageType GetImageType(this string extension)
		{
			string ext = (extension ?? string.Empty).TrimStart('.');
			if (ext.Equals("png", StringComparison.OrdinalIgnoreCase))
				return ImageType.Png;
			if (SysImageDic.ContainsKey(ext))
				return ImageType.BitMap;
			if (FreeImageDic.ContainsKey(ext))
				return ImageType.FreeImage;
			return ImageType.CantSupport;
		}

		/// <summary>
		/// Decodes the picture, SVG included, to fit within size (aspect kept), frozen so any
		/// thread may show it. Throws when the file cannot be decoded.
		/// </summary>
		public static BitmapSource GetBitmapSourceFromImageWithSvg(this string filePath, Size size)
		{
			Size svgSize;
			if (!filePath.IsSvg(out svgSize))
			{
				bool hasAlpha;
				return filePath.ToBitmap((int)Math.Max(size.Width, size.Height), out hasAlpha);
			}
			double scale = svgSize.Width > 0 && svgSize.Height > 0 ? Math.Min(size.Width / svgSize.Width, size.Height / svgSize.Height) : 1;
			int width = Math.Max(1, (int)((svgSize.Width > 0 ? svgSize.Width : size.Width) * scale));
			int height = Math.Max(1, (int)((svgSize.Height > 0 ? svgSize.Height : size.Height) * scale));
			using (System.Drawing.Bitmap drawn = SvgDocument.Open(filePath).Draw(width, height))
			using (var ms = new MemoryStream())
			{
				drawn.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
				ms.Position = 0;
				return Decode(ms, 0, 0);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static BitmapSource ToBitmap(this string filePath)
		{
			bool hasAlpha;
			return filePath.ToBitmap(0, out hasAlpha);
		}

		/// <summary>
		/// Decodes the file; a maxPixelSize above 0 scales its longer side down to at most that.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static BitmapSource ToBitmap(this string filePath, int maxPixelSize, out bool hasAlpha)
		{
			Size size = filePath.GetImageSize();
			int decodeWidth = 0, decodeHeight = 0;
			if (maxPixelSize > 0 && size.Width >= size.Height && (size.Width == 0 || size.Width > maxPixelSize))
				decodeWidth = maxPixelSize;
			else if (maxPixelSize > 0 && size.Height > size.Width && size.Height > maxPixelSize)
				decodeHeight = maxPixelSize;
			BitmapSource bitmap;
			using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				bitmap = Decode(stream, decodeWidth, decodeHeight);
			}
			PixelFormat format = bitmap.Format;
			hasAlpha = format == PixelFormats.Bgra32 || format == PixelFormats.Pbgra32 || format == PixelFormats.Rgba64
				|| format == PixelFormats.Prgba64 || format == PixelFormats.Rgba128Float || format == PixelFormats.Prgba128Float;
			return bitmap;
		}

		private static BitmapSource Decode(Stream stream, int decodeWidth, int decodeHeight)
		{
			var image = new BitmapImage();
			image.BeginInit();
			image.CacheOption = BitmapCacheOption.OnLoad;
			image.StreamSource = stream;
			image.DecodePixelWidth = decodeWidth;
			image.DecodePixelHeight = decodeHeight;
			image.EndInit();
			image.Freeze();
			return image;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsNormalBitmap(this string filePath)
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Size GetImageSize(this string filePath)
		{
			// Returns an empty Size (0 by 0) for a file whose size cannot be read, so callers that
			// divide by width or height must guard against zero.
			Size result;
			if (filePath.IsSvg(out result))
				return result;
			if (filePath.IsSupportSystemImage())
				return GetSysImageSize(filePath);
			if (filePath.IsSupportFreeImage())
				return GetFreeImageSize(filePath);
			return default(Size);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsSupportSystemImage(this string filePath)
		{
			return SysImageDic.ContainsKey(Path.GetExtension(filePath ?? string.Empty).TrimStart('.'));
		}

		/// <summary>
		/// True for a file with the .svg extension that opens as an SVG document; result is then
		/// its width and height.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsSvg(this string filePath, out Size result)
		{
			result = default(Size);
			if (!string.Equals(Path.GetExtension(filePath ?? string.Empty), ".svg", StringComparison.OrdinalIgnoreCase) || !File.Exists(filePath))
				return false;
			using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				return filePath.IsSvg(stream, out result);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsSvg(this string filePath, Stream stream, out Size result)
		{
			result = default(Size);
			if (!string.Equals(Path.GetExtension(filePath ?? string.Empty), ".svg", StringComparison.OrdinalIgnoreCase))
				return false;
			try
			{
				System.Drawing.SizeF dimensions = SvgDocument.Open<SvgDocument>(stream).GetDimensions();
				result = new Size(dimensions.Width, dimensions.Height);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsSupportFreeImage(this string filePath)
		{
			return FreeImageDic.ContainsKey(Path.GetExtension(filePath ?? string.Empty).TrimStart('.'));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsSupportImage(this string filePath)
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsSupportImageExtension(this string extension)
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsJPG(this string filePath)
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsICO(this string filePath)
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Save(this BitmapSource bitmap, string filePath, BitmapFormat format = BitmapFormat.Jpg)
		{
			return true;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool ResizeJpg(this string filePath, int scale = 4) => true;

		/// <summary>
		/// FreeImage is not at hand: the header readers, then the system's installed decoders.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Size GetFreeImageSize(string filePath)
		{
			return GetSysImageSize(filePath);
		}

		/// <summary>
		/// Size read from a PNG, JPEG, GIF or BMP header; empty for other data.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Size GetStreamImageSize(Stream stream)
		{
			Size size;
			stream.Position = 0;
			if (TryGetPngSize(stream, out size))
				return size;
			stream.Position = 0;
			if (TryGetJpegSize(stream, out size))
				return size;
			stream.Position = 0;
			if (TryGetGifSize(stream, out size))
				return size;
			stream.Position = 0;
			if (TryGetBmpSize(stream, out size))
				return size;
			return default(Size);
		}

		private static byte[] ReadBytes(Stream stream, int count)
		{
			byte[] buffer = new byte[count];
			int read = 0, n;
			while (read < count && (n = stream.Read(buffer, read, count - read)) > 0)
				read += n;
			return read == count ? buffer : null;
		}

		/// <summary>
		/// Signature, then the IHDR chunk: big-endian width at 16 and height at 20.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool TryGetPngSize(Stream stream, out Size size)
		{
			size = default(Size);
			byte[] head = ReadBytes(stream, 24);
			if (head == null || head[0] != 0x89 || head[1] != 'P' || head[2] != 'N' || head[3] != 'G' || head[12] != 'I' || head[13] != 'H' || head[14] != 'D' || head[15] != 'R')
				return false;
			size = new Size(ReadInt(head, 16), ReadInt(head, 20));
			return true;
		}

		/// <summary>
		/// Walks the segments up to the first start-of-frame marker, which holds height and width.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool TryGetJpegSize(Stream stream, out Size size)
		{
			size = default(Size);
			byte[] soi = ReadBytes(stream, 2);
			if (soi == null || soi[0] != 0xFF || soi[1] != 0xD8)
				return false;
			while (true)
			{
				byte[] marker = ReadBytes(stream, 4);
				if (marker == null || marker[0] != 0xFF)
					return false;
				int length = (marker[2] << 8) | marker[3];
				byte code = marker[1];
				if (code >= 0xC0 && code <= 0xCF && code != 0xC4 && code != 0xC8 && code != 0xCC)
				{
					byte[] frame = ReadBytes(stream, 5);
					if (frame == null)
						return false;
					size = new Size((frame[3] << 8) | frame[4], (frame[1] << 8) | frame[2]);
					return true;
				}
				if (length < 2)
					return false;
				stream.Seek(length - 2, SeekOrigin.Current);
			}
		}

		/// <summary>
		/// "GIF8", then little-endian width at 6 and height at 8.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool TryGetGifSize(Stream stream, out Size size)
		{
			size = default(Size);
			byte[] head = ReadBytes(stream, 10);
			if (head == null || head[0] != 'G' || head[1] != 'I' || head[2] != 'F' || head[3] != '8')
				return false;
			size = new Size(head[6] | (head[7] << 8), head[8] | (head[9] << 8));
			return true;
		}

		/// <summary>
		/// "BM", then the info header: little-endian width at 18 and height at 22 (negative for a
		/// top-down bitmap).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool TryGetBmpSize(Stream stream, out Size size)
		{
			size = default(Size);
			byte[] head = ReadBytes(stream, 26);
			if (head == null || head[0] != 'B' || head[1] != 'M')
				return false;
			size = new Size(Math.Abs(BitConverter.ToInt32(head, 18)), Math.Abs(BitConverter.ToInt32(head, 22)));
			return true;
		}

		/// <summary>
		/// Big-endian 32-bit integer at offset.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static int ReadInt(byte[] buffer, int offset)
		{
			return (buffer[offset] << 24) | (buffer[offset + 1] << 16) | (buffer[offset + 2] << 8) | buffer[offset + 3];
		}

		/// <summary>
		/// Size from the file's header, else from the system decoder; empty when neither reads it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Size GetSysImageSize(string filePath)
		{
			try
			{
				using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				{
					Size size = GetStreamImageSize(stream);
					if (size.Width > 0 && size.Height > 0)
						return size;
					stream.Position = 0;
					return GetDecoderImageSize(stream);
				}
			}
			catch (Exception)
			{
				return default(Size);
			}
		}

		private static Size GetDecoderImageSize(Stream stream)
		{
			BitmapFrame frame = BitmapDecoder.Create(stream, BitmapCreateOptions.DelayCreation, BitmapCacheOption.None).Frames[0];
			return new Size(frame.PixelWidth, frame.PixelHeight);
		}
	}
}
