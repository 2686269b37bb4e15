/*
 * Describes one Google Drive folder as a tree node that carries a name, an id, a depth level and
 * checkbox and expand flags, and links to its parent and child folders. Its setters only store the
 * value and raise no change notification.
 */
using System.Collections.ObjectModel;
using DuplicateFileDeleter.Common.Bases;

namespace DuplicateFileDeleter.Models.GoogleDrive
{
    /// <summary>
    /// 谷歌云盘的目录
    /// </summary>
    public class GoogleDriveFolder : NotifyPropertyChanged
    {
        private string name;
        private string id;
        /// <summary>
        /// Level starts at 0 until a caller sets a depth.
        /// </summary>
        private ushort level = 0;
        private bool isHasChildItems;
        private bool isSelected;
        private bool isExpanded;
        /// <summary>
        /// Parent and Children both start null, so a top-level folder has no parent unless one is
        /// assigned.
        /// </summary>
        private GoogleDriveFolder parent;
        /// <summary>
        /// No collection is created here, so a caller must assign Children before it can add child
        /// folders to it.
        /// </summary>
        private ObservableCollection<GoogleDriveFolder> children;
        /// <summary>
        /// Holds a full path string that is kept apart from Name and Id.
        /// </summary>
        private string dirPath;
        /// <summary>
        /// 文件名称
        /// </summary>
        public string Name { get { return name; } set { name = value; } }
        /// <summary>
        /// 文件id
        /// </summary>
        public string Id { get { return id; } set { id = value; } }
        /// <summary>
        /// 层级
        /// </summary>
        public ushort Level { get { return level; } set { level = value; } }

        /// <summary>
        /// 判断此目录是否有 子目录
        /// </summary>
        public bool IsHasChildItems { get { return isHasChildItems; } set { isHasChildItems = value; } }

        /// <summary>
        /// 此目录的 CheckBox 是否选中
        /// </summary>
        public bool IsSelected { get { return isSelected; } set { isSelected = value; } }

        /// <summary>
        /// 是否展开此子目录
        /// </summary>
        public bool IsExpanded { get { return isExpanded; } set { isExpanded = value; } }

        public GoogleDriveFolder Parent { get { return parent; } set { parent = value; } }

        public ObservableCollection<GoogleDriveFolder> Children { get { return children; } set { children = value; } }
        //全路径，文件目录中不使用此属性
        public string DirPath { get { return dirPath; } set { dirPath = value; } }
    }
}
