/*
 * A view model for a dialog in which the user picks a file category and edits that category's list
 * of file extensions. The dialog's Loaded command runs OnDialogLoaded, which keeps the dialog,
 * fills its category combo box and routes each selection through SelectCategory into
 * currentCategory, selectedCategoryName and the text box. ExecuteSaveExcludePath then checks the
 * typed list against the video and image managers' suffix filters and the other categories' lists,
 * may warn or ask the user, saves the list to the category's filter condition and the config
 * store, and closes the window. Shared state lives on the HomePageVM singleton, and the dialog
 * must have loaded before the save command runs, because that command uses the stored dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DuplicateFileDeleter.BLL;
using DuplicateFileDeleter.BLL.Filter;
using DuplicateFileDeleter.Dialogs;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Helper;
using TS.MvvmLight.Command;

namespace DuplicateFileDeleter.ViewModels
{
    public partial class FileTypeDlgVM : VMBase
    {
        #region 非公開フィールド

        /// <summary>
        /// Backing field for TBStrSuffix, the extension text shown in the dialog's text box.
        /// </summary>
        private string tbStrSuffix;

        /// <summary>
        /// Holds FileTypeDialog.ALL_SUFFIX when the All category is chosen and the category label
        /// otherwise; the save command uses it to pick its branch and writes it to the config
        /// store.
        /// </summary>
        private string selectedCategoryName;

        /// <summary>
        /// Null until OnDialogLoaded runs; the save command reads it to show the confirmation,
        /// change the combo box and close the window.
        /// </summary>
        private FileTypeDialog dialog;

        /// <summary>
        /// Category whose extension list is being edited; when it is None, the save command skips
        /// the duplicate check and the save step.
        /// </summary>
        private FileCategory currentCategory;

        #endregion

        #region 公開プロパティ

        #region ExecuteSaveExcludePath
        /// <summary>
        /// Each read builds a fresh command, so the lambda reads the fields and HomePage state at
        /// the moment it runs, not when the binding was made.
        /// </summary>
        public DelegateCommand ExecuteSaveExcludePath
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    //拡張子指定で、設定が残っていたらリセットする
                    if (this.HomePage.DUCondition.IsUseFilterCondition(new FilterSuffix().Category))
                    {
                        // Clears any suffix filter still in use before new lists are worked out,
                        // so an old extension setting does not carry into the checks below.
                        this.HomePage.DUCondition.ResetFilterSetting(new FilterSuffix().Category);
                    }

                    //現在指定できるファイルカテゴリ取得
                    var selectedCategory = this.selectedCategoryName;

                    //アソシエーション用クラス設定
                    var moviesRelationship = this.HomePage.VideoMgr.RelationshipAPI;

                    // The video and image relationship objects are used in the per-category branch
                    // to test the typed extensions against each side's related categories.
                    var imagesRelationship = this.HomePage.ImageMgr.RelationshipAPI;

                    //テキストボックスの値からチェックの方法を設定
                    if (selectedCategory == FileTypeDialog.ALL_SUFFIX)
                    {
                        // Used only when All is selected: asks the video suffix filter whether it
                        // and the image suffix list both hold the same extensions.
                        var containsBoth = this.HomePage.VideoMgr.GetDUCondition<FilterSuffix>().IsContainBothOfSuffixList(
                            this.HomePage.ImageMgr.GetDUCondition<FilterSuffix>().Suffix.List);

                        // On overlap, the code may ask for confirmation, removes the shared
                        // extensions from each side, and switches the dialog to the None category;
                        // with no overlap, it just keeps All.
                        if (containsBoth == true)
                        {
                            //「重複しないファイルは残す」の場合
                            if (this.HomePage.SelectedFinalDuRule == DuplicateFileDeleter.ViewModels.HomePageVM.FinalDuplicateFileRule.AdoptLatestAndAllDelOthers || this.HomePage.SelectedFinalDuRule == DuplicateFileDeleter.ViewModels.HomePageVM.FinalDuplicateFileRule.AdoptOldestAndAllDelOthers)
                            {
                                // The question is asked only when the final rule keeps the latest
                                // or the oldest file, the common flag is set, and both the video
                                // and image managers search only inside delete-target folders.
                                if (KindMonitorRegister.AllCategories.IdentificationCategoryCommon.FileNotDelIfOnlyFileInDelTarget &&
                                    this.HomePage.GetDuplicateFileMgr(DuplicateFileDeleter.ViewModels.HomePageVM.SearchTarget.VIDEO).IsSearchOnlyInDelTargetDir() &&
                                    this.HomePage.GetDuplicateFileMgr(DuplicateFileDeleter.ViewModels.HomePageVM.SearchTarget.IMAGE).IsSearchOnlyInDelTargetDir())
                                {
                                    //指定フォルダ内だけを探す場合、画像と動画どちらも検索する場合、
                                    //各画像と動画のみで重複ファイルがあっても交差しないので、ユーザに確認を出す
                                    var msg = $"ファイル形式「{FileTypeDialog.ALL_SUFFIX}」は、[動画]と[画像]で設定している形式を、両方含んでいますが、" +
                                             $"このままだと別のカテゴリ同士では重複が起こらないので" +
                                             $"関連するカテゴリが「(なし)」に設定されます。" +
                                             $"{Environment.NewLine}ファイル形式から「{FileTypeDialog.ALL_SUFFIX}」を!の付けないで除いて、個別に作成するようにするとこのメッセージは出ません。" +
                                             Environment.NewLine +
                                             Environment.NewLine +
                                             $"なお、[動画]、[画像]のどちらかに拡張子の指定がなくなり、かつ[その他]を対象にしない場合、[その他]に含まれるファイルが削除対象になるため、" +
                                             $"自動で[その他]を対象にするようになります。";

                                    // If the user declines, the command returns early, leaving the
                                    // window open and both suffix lists unchanged.
                                    if (new TS.UI.Controls.ModernMessageDialog(this.dialog, "", msg).ShowDialog() == false)
                                    {
                                        return;
                                    }
                                }
                            }

                            //すでに動画か画像で追加されているものは除く
                            var suffixListExceptVideo = this.HomePage.VideoMgr.GetDUCondition<FilterSuffix>().SuffixExceptOverlap(
                                this.HomePage.ImageMgr.GetDUCondition<FilterSuffix>().Suffix.List);

                            // Each side is reduced by the other side's list: the video list drops
                            // what the image list holds, and the image list drops what the video
                            // list holds.
                            var suffixListExceptImage = this.HomePage.ImageMgr.GetDUCondition<FilterSuffix>().SuffixExceptOverlap(
                                this.HomePage.VideoMgr.GetDUCondition<FilterSuffix>().Suffix.List);

                            //件数が変わった場合、再設定する
                            if (suffixListExceptVideo.Suffix.List.Count !=
                                this.HomePage.VideoMgr.GetDUCondition<FilterSuffix>().Suffix.List.Count)
                            {
                                // The list is replaced only when the count changed, that is, when
                                // at least one shared extension was removed.
                                this.HomePage.VideoMgr.GetDUCondition<FilterSuffix>().Suffix.List = suffixListExceptVideo.Suffix.List;
                            }

                            if (suffixListExceptImage.Suffix.List.Count !=
                                this.HomePage.ImageMgr.GetDUCondition<FilterSuffix>().Suffix.List.Count)
                            {
                                this.HomePage.ImageMgr.GetDUCondition<FilterSuffix>().Suffix.List = suffixListExceptImage.Suffix.List;
                            }

                            //機能に適切な文字列へ変換する
                            this.TBStrSuffix = ListToSuffixString(suffixListExceptVideo.Suffix.List);

                            // The same form mode is set on the successful per-category save
                            // further down.
                            SettingCacheMgr.GetInstance().FileType_FormMode = FileTypeDialog.FormMode.Delete;

                            //カテゴリを「(なし)」へ
                            this.currentCategory = FileCategory.None;
                            // If the index really changes, the SelectionChanged handler added in
                            // OnDialogLoaded runs SelectCategory for None, which reloads the text
                            // box and can replace the text set a few lines above.
                            this.dialog.CbCategory.SelectedIndex = EnumHelper.ToEnumList<FileCategory>().ToList().IndexOf(FileCategory.None);
                        }
                        else
                        {
                            // The All branch never reaches the save block below; it only updates
                            // the text and category before the window closes.
                            this.TBStrSuffix = FileTypeDialog.ALL_SUFFIX;
                            this.currentCategory = FileCategory.All;
                        }
                    }
                    else
                    {
                        // Splits only on the '|' character, without the escape handling of
                        // SuffixStringToList, so "jpg|png" becomes ["jpg", "png"];
                        // targetSuffixList is a separate copy of that list.
                        var suffixList = this.TBStrSuffix.Split('|').ToList();
                        var targetSuffixList = suffixList.ToList();
                        var videoSuffixList = moviesRelationship.getExcludeChildCategoryList(targetSuffixList);
                        var imageSuffixList = imagesRelationship.getExcludeChildCategoryList(targetSuffixList);

                        //指定したファイルカテゴリの関連するファイルカテゴリに含まれる拡張子の場合、
                        //重複してファイル削除対象にならないので、ユーザにメッセージで知らせる
                        bool alertApplyCategory = false;
                        // The two flags show separate messages: one for an extension belonging to
                        // the other category's relationships, one for an extension in the current
                        // category's own relationships.
                        bool alertRelationCategory = false;
                        // Both checks run only under the same rule, flag and delete-target-folder
                        // conditions used in the All branch; otherwise neither flag is set.
                        if (this.HomePage.SelectedFinalDuRule == DuplicateFileDeleter.ViewModels.HomePageVM.FinalDuplicateFileRule.AdoptLatestAndAllDelOthers || this.HomePage.SelectedFinalDuRule == DuplicateFileDeleter.ViewModels.HomePageVM.FinalDuplicateFileRule.AdoptOldestAndAllDelOthers)
                        {
                            //拡張子で他の関連しているカテゴリで含まれるものがあったら、ダイヤログで知らせる
                            if (KindMonitorRegister.AllCategories.IdentificationCategoryCommon.FileNotDelIfOnlyFileInDelTarget &&
                                this.HomePage.GetDuplicateFileMgr(DuplicateFileDeleter.ViewModels.HomePageVM.SearchTarget.VIDEO).IsSearchOnlyInDelTargetDir() &&
                                this.HomePage.GetDuplicateFileMgr(DuplicateFileDeleter.ViewModels.HomePageVM.SearchTarget.IMAGE).IsSearchOnlyInDelTargetDir())
                            {
                                // While editing Video, any typed extension matched by the image
                                // relationships sets the first alert; Photo is checked the same
                                // way against the movie relationships.
                                if (this.currentCategory == FileCategory.Video)
                                {
                                    if (imagesRelationship.getIncludeExcludeChildCategoryList(suffixList).Count > 0)
                                    {
                                        alertApplyCategory = true;

                                        videoSuffixList = imagesRelationship.getIncludeExcludeChildCategoryList(targetSuffixList);
                                    }
                                }
                                else if (this.currentCategory == FileCategory.Photo)
                                {
                                    if (moviesRelationship.getIncludeExcludeChildCategoryList(suffixList).Count > 0)
                                    {
                                        alertApplyCategory = true;

                                        imageSuffixList = moviesRelationship.getIncludeExcludeChildCategoryList(targetSuffixList);
                                    }
                                }

                                // A match against the current category's own relationships sets
                                // the second alert.
                                if (this.currentCategory == FileCategory.Video)
                                {
                                    if (moviesRelationship.getIncludeExcludeChildCategoryList(targetSuffixList).Count > 0)
                                    {
                                        alertRelationCategory = true;
                                    }
                                }
                                else if (this.currentCategory == FileCategory.Photo)
                                {
                                    if (imagesRelationship.getIncludeExcludeChildCategoryList(targetSuffixList).Count > 0)
                                    {
                                        alertRelationCategory = true;
                                    }
                                }
                            }
                        }

                        // The alerts only inform the user: no return follows, so the save block
                        // below still runs after them.
                        if (alertApplyCategory == true || alertRelationCategory == true)
                        {
                            if (alertApplyCategory == true)
                            {
                                this.Alert(
                                    $"この拡張子と関連したファイル形式は、指定したカテゴリではなく、関連したカテゴリに入れておくべきです。{Environment.NewLine}" +
                                    $"(違うカテゴリに入れていると、重複しないファイルを除いて削除するという設定で、ファイル削除対象になりません)" + Environment.NewLine +
                                    $"現在のカテゴリ：{this.selectedCategoryName}"
                                    + Environment.NewLine +
                                    $"カテゴリ：{string.Join(",", EnumHelper.ToLanguages<FileCategory>())}" + Environment.NewLine +
                                    $"表示名：{string.Join(",", EnumHelper.ToAliases<FileCategory>())}"
                                    + Environment.NewLine + Environment.NewLine +
                                    $"該当のカテゴリに設定し直してください。"
                                    );
                            }

                            if (alertRelationCategory == true)
                            {

                                this.Alert(
                                    $"この拡張子と関連したファイル形式は、指定したカテゴリではなく、関連したカテゴリに入れておくべきです。{Environment.NewLine}" +
                                    $"(違うカテゴリに入れていると、重複しないファイルを除いて削除するという設定で、ファイル削除対象になりません)" + Environment.NewLine +
                                    $"カテゴリ：{string.Join(",", EnumHelper.ToLanguages<FileCategory>())}" + Environment.NewLine +
                                    $"表示名：{string.Join(",", EnumHelper.ToAliases<FileCategory>())}"
                                    + Environment.NewLine + Environment.NewLine +
                                    $"該当のカテゴリに設定し直してください。"
                                    );
                            }
                        }
                        else
                        {
                            //条件をクリアし、重複ファイル検査結果をクリアする
                            this.HomePage.ResetFilterCondition();
                            // With no alert raised, the home page filter conditions and the hit
                            // list are cleared before the new list is saved.
                            this.HomePage.DuplicateFileHitInfoList.Clear();

                            //重複ファイル検査設定をクリアする
                            this.HomePage.VideoMgr.GetDUCondition<FilterSuffix>().ResetSetting();
                            this.HomePage.ImageMgr.GetDUCondition<FilterSuffix>().ResetSetting();
                            // All three managers' suffix settings are reset, including the
                            // other-files manager.
                            this.HomePage.OtherMgr.GetDUCondition<FilterSuffix>().ResetSetting();
                        }

                        //設定保存
                        if (this.currentCategory != FileCategory.None)
                        {
                            //すでに存在する場合はエラー
                            var sameSuffix = (from p in EnumHelper.ToEnumList<FileCategory>()
                                where p != this.currentCategory

                                let cond = this.HomePage.GetFilterCondition_ByCategory(FileType.GetSearchTarget(p))
                                where cond.IsUse == true
                                let exist = cond.GetFilterData<FilterSuffix>().IsContaintAny(targetSuffixList, this.currentCategory)

                                select new { ExistSuffix = exist, Category = p }).ToList();

                            // Only the first category with a non-empty match is reported.
                            var first = sameSuffix.FirstOrDefault(p => p.ExistSuffix.Length > 0);

                            if (first != null)
                            {
                                this.Alert(
                                    $"ファイル形式「{first.ExistSuffix}」は、{first.Category.ToLabel()}」でも設定されています。" + Environment.NewLine +
                                    $"どちらかのカテゴリの形式から削除してください。");
                                // Returning here leaves the dialog open, the lists as they were
                                // and skips writing the config values.
                                return;
                            }

                            //カテゴリごとの設定へ保存
                            this.HomePage.GetFilterCondition_ByCategory(FileType.GetSearchTarget(this.currentCategory)).GetFilterData<FilterSuffix>().Suffix.List = targetSuffixList;
                            // The list is written into the category's filter condition first, then
                            // FileCategoryEx.Save persists it for that category.
                            FileCategoryEx.Save(this.currentCategory);

                            // Stores the category name and the raw text-box string, not the parsed
                            // list.
                            SQLiteConfigHelper.SetValue("FileType_SelectedCategory", selectedCategory);
                            SQLiteConfigHelper.SetValue("FileType_SelectedSuffix", this.TBStrSuffix);

                            SettingCacheMgr.GetInstance().FileType_FormMode = FileTypeDialog.FormMode.Delete;
                        }
                    }

                    // CanClose is set before Close, so the window is marked closable when Close
                    // runs.
                    this.dialog.MainWindow.CanClose = true;
                    this.dialog.MainWindow.Close();
                });
            }
        }
        #endregion

        #region ExecuteDialogLoaded
        public DelegateCommand<object> ExecuteDialogLoaded
        {
            get
            {
                // The dialog passes itself as the command parameter; OnDialogLoaded casts it to
                // FileTypeDialog.
                return new DelegateCommand<object>(OnDialogLoaded);
            }
        }
        #endregion

        #region ExecuteResetTB
        public DelegateCommand ExecuteResetTB
        {
            get
            {
                // Throws away unsaved edits by reloading the current category's saved list.
                return new DelegateCommand(ResetTextBox);
            }
        }
        #endregion

        #region TBStrSuffix
        public string TBStrSuffix
        {
            get
            {
                return this.tbStrSuffix;
            }

            set
            {
                this.tbStrSuffix = value;

                // Raises the change notification so the bound text box shows the new value.
                RaisePropertyChanged(nameof(TBStrSuffix));
            }
        }
        #endregion

        #region HomePage
        public HomePageVM HomePage
        {
            // Every read returns the shared HomePageVM.Instance, so all members work on one home
            // page state.
            get { return HomePageVM.Instance; }
        }
        #endregion

        #endregion

        #region Publicメソッド

        #region List<string>をstringに変換する
        private string ListToSuffixString(List<string> list)
        {
            // Joins with Const.FILE_SUFFIX_DELIMITER; an empty list gives an empty string, and a
            // one-item list gives that item alone.
            return string.Join(Const.FILE_SUFFIX_DELIMITER.ToString(), list);
        }
        #endregion

        #region ダイアログ
        /// <summary>
        /// The dialog passes itself: its category box lists every FileCategory and starts on the
        /// category the dialog was opened for.
        /// </summary>
        private void OnDialogLoaded(object obj)
        {
            // The cast throws InvalidCastException if the parameter is not a FileTypeDialog.
            this.dialog = (FileTypeDialog)obj;
            this.dialog.CbCategory.ItemsSource = EnumHelper.ToEnumList<FileCategory>().ToList();
            // The handler is attached before SelectedItem is set, so the first selection already
            // runs SelectCategory and fills the text box.
            this.dialog.CbCategory.SelectionChanged += (sender, e) => this.SelectCategory((FileCategory)this.dialog.CbCategory.SelectedItem);
            this.dialog.CbCategory.SelectedItem = this.dialog.FileCategory;
        }

        private void SelectCategory(FileCategory category)
        {
            this.currentCategory = category;
            // For All, the name becomes ALL_SUFFIX, which the save command tests to take its All
            // branch.
            this.selectedCategoryName = category == FileCategory.All ? FileTypeDialog.ALL_SUFFIX : category.ToLabel();
            // Each category change drops whatever was typed and shows that category's saved list.
            this.ResetTextBox();
        }

        /// <summary>
        /// The text box shows the category's saved extension list again.
        /// </summary>
        private void ResetTextBox()
        {
            // All has no single stored list, so it shows ALL_SUFFIX; other categories show their
            // filter condition's suffix list joined by the delimiter.
            this.TBStrSuffix = this.currentCategory == FileCategory.All
                ? FileTypeDialog.ALL_SUFFIX
                : ListToSuffixString(this.HomePage.GetFilterCondition_ByCategory(FileType.GetSearchTarget(this.currentCategory)).GetFilterData<FilterSuffix>().Suffix.List);
        }

        private void Alert(string message)
        {
            // Shows a modal MessageBox; the caller continues only after the user dismisses it.
            MessageBox.Show(message);
        }
        #endregion

        #region 拡張子の|と!で分割する
        /// <summary>
        /// Scans one character at a time. A backslash escapes the next character, so an escaped
        /// delimiter stays inside the token. Either delimiter constant ends the current token, and
        /// the delimiter itself is not kept.
        /// </summary>
        public List<string> SuffixStringToList(string strSuffix)
        {
            bool isEscape = false;
            List<string> list = new List<string>();
            string token = "";

            for (int i = 0; i < strSuffix.Length; i++)
            {
                if (isEscape)
                {
                    // The escaped character is added as it is, even when it is a delimiter or a
                    // backslash; a trailing lone backslash is dropped.
                    isEscape = false;
                    token += strSuffix[i];
                    continue;
                }

                if (strSuffix[i] == '\\')
                {
                    isEscape = true;
                    continue;
                }

                if (strSuffix[i] == Const.FILE_SUFFIX_DELIMITER || strSuffix[i] == Const.FILE_SUFFIX_IFNOT_DELIMITER)
                {
                    // The token is added even when it is empty, so two delimiters in a row give an
                    // empty entry.
                    list.Add(token);
                    token = "";
                }
                else
                {
                    token += strSuffix[i];
                }
            }

            // The final token is added only if it is not blank, so a trailing delimiter or
            // trailing spaces add no entry; an empty input returns an empty list.
            if (string.IsNullOrWhiteSpace(token) == false)
            {
                list.Add(token);
            }
            return list;
        }
        #endregion

        #endregion
    }
}
