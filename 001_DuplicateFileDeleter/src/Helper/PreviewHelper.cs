using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace DuplicateFileDeleter.Helper
{
    public class PreviewHelper
    {
        /// <summary>
        /// Extensions match whatever their case. The set starts empty.
        /// </summary>
        private static readonly HashSet<string> VideoFileType = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The body is empty, so nothing opens for any path or mode.
        /// </summary>
        public static void TryPreviewFile(string filePath, Enums.DuplicateFile.DiskPreviewMode diskPreviewMode)
        {
        }

        public static void OpenSystemDefaultOpenWith(string filePath)
        {
        }

        public static void Preivew(string filePath)
        {
        }
    }
}
