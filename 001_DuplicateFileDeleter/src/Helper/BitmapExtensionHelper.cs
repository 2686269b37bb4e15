using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media.Imaging;
using FImage = FreeImageAPI.FreeImage;

namespace DuplicateFileDeleter.Helper
{
	public static class BitmapExtensionHelper
	{
		/// <summary>
		/// Extensions without a leading dot that the system imaging path handles. Lookup ignores
		/// case, so "PNG" and "png" both match. The byte values are all zero and only key presence
		/// matters.
		/// </summary>
		public static readonly Dictionary<string, byte> SysImageDic = new Dictionary<string, byte>((IEqualityComparer<string>)StringComparer.OrdinalIgnoreCase)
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
		public static readonly Dictionary<string, byte> FreeImageDic = new Dictionary<string, byte>((IEqualityComparer<string>)StringComparer.OrdinalIgnoreCase)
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

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static BitmapSource ToBitmap(this string filePath)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static BitmapSource ToBitmap(this string filePath, int maxPixelSize, out bool hasAlpha)
		{
			hasAlpha = false;
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsNormalBitmap(this string filePath)
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Size GetImageSize(this string filePath)
		{
			// Returns an empty Size (0 by 0), so callers that divide by width or height must guard
			// against zero.
			return default(Size);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsSupportSystemImage(this string filePath)
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsSvg(this string filePath, out Size result)
		{
			result = default(Size);
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsSvg(this string filePath, Stream stream, out Size result)
		{
			result = default(Size);
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsSupportFreeImage(this string filePath)
		{
			return true;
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

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Size GetFreeImageSize(string filePath)
		{
			return default(Size);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Size GetStreamImageSize(Stream stream)
		{
			return default(Size);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool TryGetPngSize(Stream stream, out Size size)
		{
			size = default(Size);
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool TryGetJpegSize(Stream stream, out Size size)
		{
			size = default(Size);
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool TryGetGifSize(Stream stream, out Size size)
		{
			size = default(Size);
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool TryGetBmpSize(Stream stream, out Size size)
		{
			size = default(Size);
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static int ReadInt(byte[] buffer, int offset)
		{
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Size GetSysImageSize(string filePath)
		{
			return default(Size);
		}
	}
}
