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
        /// The control that previews the file, of the kind <see cref="BLL.PreviewSupport.PreviewSupport"/>
        /// picks from its extension (a picture at its own size, fitted to the space it has); null for
        /// a file with no preview kind or a picture that does not decode. Call on the UI thread.
        /// </summary>
        public static System.Windows.UIElement GetPreviewControl(string filePath)
        {
            switch (BLL.PreviewSupport.PreviewSupport.GetSupportPerviewType(Path.GetExtension(filePath)))
            {
                case SupportPreviewType.ImageSupport:
                    try
                    {
                        return new System.Windows.Controls.Image { Source = filePath.GetBitmapSourceFromImageWithSvg(filePath.GetImageSize()), StretchDirection = System.Windows.Controls.StretchDirection.DownOnly };
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                case SupportPreviewType.VideoSupport:
                case SupportPreviewType.AudioSupport:
                    return new MediaControl { MediaPath = filePath };
                case SupportPreviewType.PDFSupport:
                    return new PDFReaderControl { FilePath = filePath };
                case SupportPreviewType.TxtSupport:
                    return new TxtReaderControl { FilePath = filePath };
                default:
                    return null;
            }
        }

        /// <summary>
        /// Shows the file in the preview window, in the control <see cref="GetPreviewControl"/> makes;
        /// a file it makes none for goes to <see cref="OpenSystemDefaultOpenWith"/>. Call on the UI thread.
        /// </summary>
        public static void Preivew(string filePath)
        {
            System.Windows.UIElement content = GetPreviewControl(filePath);
            if (content == null)
            {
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
