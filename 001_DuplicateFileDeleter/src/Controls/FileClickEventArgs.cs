/*
 * Carries a clicked disk file along with a routed event, so handlers can read which
 * DiskFileSystemItem was clicked from the File property.
 */
namespace DuplicateFileDeleter.Controls
{
    using System.Windows;

    using DuplicateFileDeleter.Models.DiskModels;

    /// <summary>
    /// 文件点击参数
    /// </summary>
    public class FileClickEventArgs : RoutedEventArgs
    {
        #region Fields

        /// <summary>
        /// The file clicked, set by the constructor.
        /// </summary>
        private readonly DiskFileSystemItem file;

        #endregion

        #region Constructors

        /// <summary>
        /// The file is stored as given, null included; the routed event and source go to the base
        /// RoutedEventArgs.
        /// </summary>
        public FileClickEventArgs(RoutedEvent routedEvent, object source, DiskFileSystemItem file)
            : base(routedEvent, source)
        {
            this.file = file;
        }

        #endregion

        #region Public Properties

        public DiskFileSystemItem File
        {
            get
            {
                return this.file;
            }
        }

        #endregion
    }
}
