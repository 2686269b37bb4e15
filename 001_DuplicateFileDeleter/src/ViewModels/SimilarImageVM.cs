using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DuplicateFileApi;
using DuplicateFileDeleter.BLL;
using DuplicateFileDeleter.BLL.Factory;
using DuplicateFileDeleter.BLL.FileClean;
using DuplicateFileDeleter.Dialogs;
using DuplicateFileDeleter.Enums.SimlarImage;
using DuplicateFileDeleter.Views;
using TS.MvvmLight.Command;

namespace DuplicateFileDeleter.ViewModels
{
    /// <summary>
    /// The similar-photos page: searches the folders for look-alike pictures, shows each group as tiles or a
    /// list, checks photos by hand or by an auto-select rule, previews one enlarged and removes the checked ones.
    /// </summary>
    public class SimilarImageVM : PageVMBase
    {
        /// <summary>
        /// The groups shown, by GroupIndentify.
        /// </summary>
        private readonly Dictionary<string, PhotoGroupModel> _groups = new Dictionary<string, PhotoGroupModel>();

        private long _selectedSize;

        public SimilarImageVM()
        {
            Groups = new ObservableCollection<PhotoGroupModel>();
            StopCommand = new DelegateCommand(SimilarImageManager.Stop);
            RemoveCommand = new DelegateCommand(Remove);
            AutoSelectCommand = new DelegateCommand<AutoSelectType>(AutoSelect);
            // Enum.Parse is case-sensitive here and throws ArgumentException for a name that is
            // not a ViewTypeMode member.
            ChangeViewCommand = new DelegateCommand<string>(mode => ViewType = (Enums.SimlarImage.ViewTypeMode)Enum.Parse(typeof(Enums.SimlarImage.ViewTypeMode), mode));
            SelectGroupCommand = new DelegateCommand<PhotoGroupModel>(SelectGroup);
            // The preview opens at the mouse position, converted from page coordinates to screen
            // coordinates.
            PreviewCommand = new DelegateCommand<PhotoModel>(photo => ScanImageDialog.ShowImage(photo.FullPath, View.PointToScreen(Mouse.GetPosition(View))));
        }

        #region 属性

        public ObservableCollection<PhotoGroupModel> Groups { get => Get<ObservableCollection<PhotoGroupModel>>(); private set => Set(value); }

        public Enums.SimlarImage.CurrentScanedType ScanedType { get => Get<Enums.SimlarImage.CurrentScanedType>(); private set => Set(value); }

        public Enums.SimlarImage.ViewTypeMode ViewType { get => Get<Enums.SimlarImage.ViewTypeMode>(); set => Set(value); }

        public int ScanCurrent { get => Get<int>(); private set => Set(value); }

        public int ScanTotal { get => Get<int>(); private set => Set(value); }

        public string ScanPath { get => Get<string>(); private set => Set(value); }

        public int SelectedCount { get => Get<int>(); private set => Set(value); }

        public string SelectedSizeStr => PhotoModel.ToSizeString(_selectedSize);

        public AutoSelectType[] AutoSelectTypes => (AutoSelectType[])Enum.GetValues(typeof(AutoSelectType));

        public DelegateCommand StopCommand { get; }

        public DelegateCommand RemoveCommand { get; }

        public DelegateCommand<AutoSelectType> AutoSelectCommand { get; }

        public DelegateCommand<string> ChangeViewCommand { get; }

        public DelegateCommand<PhotoGroupModel> SelectGroupCommand { get; }

        public DelegateCommand<PhotoModel> PreviewCommand { get; }

        #endregion

        #region 扫描

        /// <summary>
        /// The search starts the first time the page shows; the parameter may carry the folders.
        /// </summary>
        protected override void OnPageLoaded(object obj)
        {
            base.OnPageLoaded(obj);
            // Runs only once. After the first load ScanedType is never None again, so showing the
            // page again neither rescans nor attaches the handlers twice.
            if (ScanedType != Enums.SimlarImage.CurrentScanedType.None)
                return;
            // A parameter that is not a string sequence gives an empty folder list.
            List<string> folders = (obj as IEnumerable<string>)?.ToList() ?? new List<string>();
            List<string> exceptFolders = Models.Scan.Scan.ExceptFolders.Select(path => path.Path).ToList();
            double similarThreshold = Models.Scan.ScanParameter.GetInstance().SimilarThreshold;
            ScanedType = Enums.SimlarImage.CurrentScanedType.Scanning;
            SimilarImageManager.ResetComplete();
            // Handlers are attached before StartScanData, so no early progress report or group is
            // missed.
            SimilarImageManager.ScanProessAction += OnScanProgress;
            SimilarImageManager.ScanedDataAction += OnScaned;
            SimilarImageManager.ScanCompleteAction += OnScanComplete;
            SimilarImageManager.StartScanData(folders, similarThreshold, exceptDirects: exceptFolders);
        }

        private void OnScanProgress(StructProgressData progress)
        {
            Invoke(() =>
            {
                ScanCurrent = progress.Current;
                ScanTotal = progress.Total;
                ScanPath = progress.FilePath;
            });
        }

        private void OnScaned(PhotoGroup group)
        {
            // The first photo's path becomes the thumbnail, so a group must hold at least one
            // photo.
            var model = new PhotoGroupModel { GroupIndentify = group.GroupIndentify, GroupThumbPath = group.Photos[0].FilePath };
            foreach (Photo photo in group.Photos)
                model.Photos.Add(ToPhotoModel(photo, group));
            // One photo may carry several marks; for example, the biggest may also be the newest.
            Pick(model, AutoSelectType.Biggest).IsMaxSize = true;
            Pick(model, AutoSelectType.Smallest).IsMinSize = true;
            Pick(model, AutoSelectType.Newest).IsNewest = true;
            Pick(model, AutoSelectType.Oldest).IsOldest = true;
            // Counts are filled before the group reaches the UI, because the handlers that recount
            // are attached only later.
            Recount(model);
            // Queued, not waited for: a busy page must not drop a group.
            View.Dispatcher.BeginInvoke(new Action(() =>
            {
                foreach (PhotoModel photo in model.Photos)
                    photo.PropertyChanged += OnPhotoChanged;
                _groups[model.GroupIndentify] = model;
                Groups.Add(model);
            }));
        }

        private static PhotoModel ToPhotoModel(Photo photo, PhotoGroup group)
        {
            var model = new PhotoModel
            {
                FullPath = photo.FilePath,
                OriginalFilePath = photo.FilePath,
                FileName = Path.GetFileName(photo.FilePath),
                GroupIndentify = group.GroupIndentify,
                LastChangedTime = photo.LastModifyTime,
                FileSize = photo.FileSize,
                Size = (ulong)photo.FileSize,
                ParentSize = group.Photos.Sum(p => p.FileSize),
                ParentCount = group.Photos.Count,
                CanPreview = true
            };
            try
            {
                using (var stream = File.OpenRead(photo.FilePath))
                using (var image = System.Drawing.Image.FromStream(stream, false, false))
                {
                    model.ImageWidth = image.Width;
                    model.ImageHeight = image.Height;
                }
                model.ImageSize = string.Format("{0} x {1}", model.ImageWidth, model.ImageHeight);
                // Multiplied as long because 50000 x 50000 is 2,500,000,000, which is past
                // int.MaxValue.
                model.ResolutionPixels = (long)model.ImageWidth * model.ImageHeight;
                model.CanReadResolution = true;
            }
            catch (Exception)
            {
                // Any open or decode failure marks the photo broken, with its resolution left
                // unset and CanReadResolution false.
                model.IsBrokenImage = true;
                model.CanPreview = false;
            }
            return model;
        }

        private void OnScanComplete()
        {
            // Every shown group needs an entry in ranks; a missing GroupIndentify throws
            // KeyNotFoundException.
            var ranks = SimilarImageManager.SortBySizeDic;
            View.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Adds posted by OnScaned before this call run first, since the dispatcher keeps
                // order at equal priority.
                Groups = new ObservableCollection<PhotoGroupModel>(Groups.OrderBy(g => ranks[g.GroupIndentify]));
                ScanedType = Enums.SimlarImage.CurrentScanedType.Scaned;
                (View as SimilarImagePage)?.PlayNoFileGif(Groups.Count == 0);
            }));
        }

        #endregion

        #region 选择

        private static PhotoModel Pick(PhotoGroupModel group, AutoSelectType type)
        {
            return AutoSelectRule.Pick(group.Photos, type, p => p.FileSize, p => p.LastChangedTime, p => p.ResolutionPixels);
        }

        /// <summary>
        /// Checks in each group the photo the rule names and unchecks the others; Reverse turns every check
        /// over, NotAll unchecks all and None leaves the checks as they are.
        /// </summary>
        private void AutoSelect(AutoSelectType type)
        {
            foreach (PhotoGroupModel group in Groups)
            {
                PhotoModel picked = Pick(group, type);
                foreach (PhotoModel photo in group.Photos)
                {
                    // Reverse ignores the pick. Every other type except None checks only the
                    // picked photo, so each group keeps at most one check.
                    if (type == AutoSelectType.Reverse)
                        photo.IsChecked = !photo.IsChecked;
                    else if (type != AutoSelectType.None)
                        photo.IsChecked = photo == picked;
                }
            }
        }

        private void SelectGroup(PhotoGroupModel group)
        {
            // A fully checked group is cleared; a partly checked or unchecked group becomes fully
            // checked.
            bool check = !group.IsSelectGroup;
            foreach (PhotoModel photo in group.Photos)
                photo.IsChecked = check;
        }

        private void OnPhotoChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(PhotoModel.IsChecked))
                return;
            PhotoModel photo = (PhotoModel)sender;
            // Totals move by deltas, so each photo's handler must be attached exactly once.
            // RemoveImageStart unchecks a photo before detaching its handler.
            SelectedCount += photo.IsChecked ? 1 : -1;
            _selectedSize += photo.IsChecked ? photo.FileSize : -photo.FileSize;
            RaisePropertyChanged(nameof(SelectedSizeStr));
            // The photo's group must still be in _groups, or this throws.
            Recount(_groups[photo.GroupIndentify]);
        }

        private static void Recount(PhotoGroupModel group)
        {
            group.GroupPhotosCount = group.Photos.Count;
            group.GroupPhotosSize = group.Photos.Sum(p => p.FileSize);
            group.GroupPhotosSizeStr = PhotoModel.ToSizeString(group.GroupPhotosSize);
            group.SelectedCount = group.Photos.Count(p => p.IsChecked);
            group.IsSelectGroup = group.SelectedCount == group.Photos.Count;
            group.IsSelectGroupChild = group.SelectedCount > 0;
        }

        #endregion

        #region 删除

        private void Remove()
        {
            if (SelectedCount > 0)
                RemoveImageDialog.ShowDialog(SelectedSizeStr, SelectedCount, (int)RemoveUnit.SimilarPhoto_RemoveSelect);
        }

        /// <summary>
        /// The remove dialog closed to start: the preview goes, so it shows no photo being removed.
        /// </summary>
        public void RemoveImageTipDialog_Closed()
        {
            ScanImageDialog.CloseWin();
        }

        /// <summary>
        /// Removes the checked photos in the background; true when there was nothing to remove.
        /// </summary>
        public bool RemoveImageStart()
        {
            // Taken before the task starts, so checks changed during removal do not change what is
            // removed.
            List<PhotoModel> photos = Groups.SelectMany(g => g.Photos).Where(p => p.IsChecked).ToList();
            if (photos.Count == 0)
                return true;
            ScanedType = Enums.SimlarImage.CurrentScanedType.Deleting;
            Task.Run(() =>
            {
                List<PhotoModel> removed = RemovePhotos(photos);
                View.Dispatcher.BeginInvoke(new Action(() =>
                {
                    foreach (PhotoModel photo in removed)
                    {
                        // Unchecked while the handler is still attached, so SelectedCount and the
                        // selected size drop by this photo.
                        photo.IsChecked = false;
                        photo.PropertyChanged -= OnPhotoChanged;
                        _groups[photo.GroupIndentify].Photos.Remove(photo);
                    }
                    // ToList fixes the groups before the loop removes some from _groups; otherwise
                    // later lookups would throw KeyNotFoundException.
                    foreach (PhotoGroupModel group in removed.Select(p => _groups[p.GroupIndentify]).Distinct().ToList())
                    {
                        Recount(group);
                        // One photo left is no longer a group of similar photos.
                        if (group.Photos.Count < 2)
                        {
                            // The lone photo is unchecked so that it no longer counts toward the
                            // selection totals.
                            foreach (PhotoModel photo in group.Photos.Where(p => p.IsChecked))
                                photo.IsChecked = false;
                            _groups.Remove(group.GroupIndentify);
                            Groups.Remove(group);
                        }
                    }
                    ScanedType = Enums.SimlarImage.CurrentScanedType.Deleted;
                    (View as SimilarImagePage)?.PlayNoFileGif(Groups.Count == 0);
                }));
            });
            // False means removal has started; the page updates when the task ends.
            return false;
        }

        /// <summary>
        /// Removes the photos' files; gives back the photos whose files are gone.
        /// </summary>
        private static List<PhotoModel> RemovePhotos(List<PhotoModel> photos)
        {
            FileCleaner<PhotoModel> cleaner = FileCleanerFactory<PhotoModel>.Create(Enums.Base.CleanType.MoveToRecycleBin);
            cleaner.Clear();
            cleaner.Start();
            cleaner.AddOperateFiles(photos);
            cleaner.EndAddOperateFiles();
            // Blocks this worker thread, not the UI thread, until the cleaner finishes.
            cleaner.Wait();
            // A photo counts as removed only if its file is gone. A photo whose move failed stays
            // listed and checked, and a file that was already missing counts as removed.
            return photos.Where(p => !File.Exists(p.FullPath)).ToList();
        }

        #endregion
    }
}
