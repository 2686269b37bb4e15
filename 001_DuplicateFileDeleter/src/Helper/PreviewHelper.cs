using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using DuplicateFileDeleter.Controls;
using DuplicateFileDeleter.Enums.DuplicateFile;

namespace DuplicateFileDeleter.Helper
{
    public class PreviewHelper
    {
        /// <summary>
        /// Extensions match whatever their case. The set starts empty.
        /// </summary>
        private static readonly HashSet<string> VideoFileType = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The one preview window; a new preview replaces its content.
        /// </summary>
        private static System.Windows.Window previewWindow;

        /// <summary>
        /// Previews the file if it still exists, whichever way (double click, right click, V) the
        /// user asked for it; a file with no preview kind goes to <see cref="OpenSystemDefaultOpenWith"/>.
        /// </summary>
        public static void TryPreviewFile(string filePath, Enums.DuplicateFile.DiskPreviewMode diskPreviewMode)
        {
            if (File.Exists(filePath))
            {
                Preivew(filePath);
            }
        }

        /// <summary>
        /// Opens the file in its default program, or, when its extension has none, in the system's
        /// "Open with" dialog.
        /// </summary>
        public static void OpenSystemDefaultOpenWith(string filePath)
        {
            string extension = Path.GetExtension(filePath);
            if (!string.IsNullOrEmpty(extension) && FileAssociationCheckerHelper.HasRealDefaultProgram(extension))
            {
                Process.Start(new ProcessStartInfo(filePath) { UseShellExecute = true });
            }
            else
            {
                Process.Start("rundll32.exe", "shell32.dll,OpenAs_RunDLL " + filePath);
            }
        }

        /// <summary>
        /// Shows the file in the preview window, in the control of the kind
        /// <see cref="BLL.PreviewSupport.PreviewSupport"/> picks from its extension. Call on the UI thread.
        /// </summary>
        public static void Preivew(string filePath)
        {
            System.Windows.UIElement content;
            switch (BLL.PreviewSupport.PreviewSupport.GetSupportPerviewType(Path.GetExtension(filePath)))
            {
                case SupportPreviewType.ImageSupport:
                    content = new ImageViewControl { ImagePath = filePath };
                    break;
                case SupportPreviewType.VideoSupport:
                case SupportPreviewType.AudioSupport:
                    content = new MediaControl { MediaPath = filePath };
                    break;
                case SupportPreviewType.PDFSupport:
                    content = new PDFReaderControl { FilePath = filePath };
                    break;
                case SupportPreviewType.TxtSupport:
                    content = new TxtReaderControl { FilePath = filePath };
                    break;
                default:
                    OpenSystemDefaultOpenWith(filePath);
                    return;
            }
            if (previewWindow == null)
            {
                previewWindow = new System.Windows.Window
                {
                    Width = 640,
                    Height = 480,
                    Owner = System.Windows.Application.Current?.MainWindow,
                    WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner
                };
                previewWindow.Closed += (sender, e) => previewWindow = null;
            }
            previewWindow.Title = Path.GetFileName(filePath);
            previewWindow.Content = content;
            previewWindow.Show();
            previewWindow.Activate();
        }
    }
}
