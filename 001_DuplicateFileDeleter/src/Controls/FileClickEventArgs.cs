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
        /// Readonly field with no constructor that assigns it, so File always returns null unless
        /// the field is set elsewhere.
        /// </summary>
        private readonly DiskFileSystemItem file;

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
