using System.Collections.ObjectModel;
using System.Linq;
using DuplicateFileDeleter.Common.Bases;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Models.Scan.Interfaces;

namespace DuplicateFileDeleter.Models.Scan
{
    /// <summary>
    /// Files found equal (same content, or in the name scan the same name). A file is checked for
    /// removal when its FileStatus is Delete.
    /// </summary>
    public class FileGroupInfo : NotifyPropertyChanged, IFileGroupInfo
    {
        public FileGroupInfo(IRootFileGroups root, int id)
        {
            Root = root;
            Id = id;
        }

        public int Id { get; set; }

        public IRootFileGroups Root { get; }

        public string FileName { get; set; }

        /// <summary>
        /// Size of all the group's files together.
        /// </summary>
        public ulong Size { get; set; }

        public uint FileCount { get; set; }

        public uint SelectedCount { get; set; }

        public ulong SelectedSize { get; set; }

        public ulong FirstItemSize
        {
            get { return Files.Count > 0 ? Files[0].Size : 0; }
        }

        public ObservableCollection<IScanFileInfo> Files { get; set; } = new ObservableCollection<IScanFileInfo>();

        public void Update()
        {
            FileCount = (uint)Files.Count;
            Size = (ulong)Files.Sum(f => (decimal)f.Size);
            var selected = Files.Where(f => f.FileStatus == DuplicateFileDeleter.Enums.DuplicateFile.FileStatus.Delete).ToList();
            SelectedCount = (uint)selected.Count;
            SelectedSize = (ulong)selected.Sum(f => (decimal)f.Size);
            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// AutoSelectNew checks every file but the oldest, AutoSelectOld every file but the newest,
        /// UnAllSelect none; files that may not be removed (Forbid) keep their state.
        /// </summary>
        public void CheckAll(AutoSelectTypeModel status)
        {
            var files = Files.Where(f => f.FileStatus != DuplicateFileDeleter.Enums.DuplicateFile.FileStatus.Forbid).OrderBy(f => f.ModifyTime).ToList();
            IScanFileInfo kept = status == AutoSelectTypeModel.AutoSelectNew ? files.FirstOrDefault()
                : status == AutoSelectTypeModel.AutoSelectOld ? files.LastOrDefault() : null;
            foreach (var file in files)
            {
                file.FileStatus = status != AutoSelectTypeModel.UnAllSelect && file != kept
                    ? DuplicateFileDeleter.Enums.DuplicateFile.FileStatus.Delete
                    : DuplicateFileDeleter.Enums.DuplicateFile.FileStatus.Recommend;
            }
            Update();
        }

        /// <summary>
        /// Orders groups by size.
        /// </summary>
        public int CompareTo(object obj)
        {
            return Size.CompareTo(((FileGroupInfo)obj).Size);
        }

        public int Compare(object x, object y)
        {
            return ((FileGroupInfo)x).CompareTo(y);
        }
    }
}
