/*
 * Lets the user edit the list of watched folders, the scan interval and the monitoring switch. The
 * constructor loads these from the exe's appSettings, and saving writes them back. A folder is
 * picked through a CommonOpenFileDialog and checked against the listed paths, so a folder that
 * nests with an existing entry leads to a Yes/No/Cancel prompt instead of a silent add. Saving
 * also restarts the background scan with MonitorMessageVM.ShowBackStageResult as its callback,
 * updates shared flags through GlobalUserInfo and ViuCommClass, then closes the window. The
 * Closing handler hooked in the constructor sets IsForeScan to TRUE again whenever monitoring is
 * on.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using DuplicateFileDeleter.Dialogs;
using DuplicateFileDeleter.Models;
using DuplicateFileDeleter.Resources;
using Microsoft.Win32;
using Microsoft.WindowsAPICodePack.Dialogs;
using TS.MvvmLight.Command;
using System.Windows.Controls;
using TS.MvvmLight;
using System.Configuration;
using System.Windows;
using System.IO;
using DuplicateFileDeleter.BLL;
using TS.Utility;

namespace DuplicateFileDeleter.ViewModels
{
    public class MonitorDlgVM : VMBase
    {
        private int monitorTime;
        private bool isSelectLocked;
        private string selectPath;
        private ObservableCollection<string> monitorPath;
        private bool isOpenMonitor;
        private List<string> pathList;

        #region 私有方法

        /// <summary>
        /// Removes the first entry equal to path; a path not in the list leaves it unchanged.
        /// </summary>
        private void DoExecuteSubtractMonitor(string path)
        {
            MonitorPath.Remove(path);
        }

        private void DoExecuteAddMonitorPath()
        {
            var dialog = new CommonOpenFileDialog();
            dialog.IsFolderPicker = true;
            dialog.AddToMostRecentlyUsedList = false;
            dialog.AllowNonFileSystemItems = false;
            dialog.DefaultDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyComputer);
            dialog.EnsureFileExists = true;
            dialog.EnsurePathExists = true;
            dialog.EnsureReadOnly = false;
            dialog.EnsureValidNames = true;
            dialog.Multiselect = false;
            dialog.ShowPlacesList = true;
            // Nothing happens unless the user confirms a folder; dialog.FileName then holds the
            // chosen folder's path.
            if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
            {
                string downloadsPath;
                // Only whether this yields a non-null path is used below: it picks between the
                // separator-checked prompt and the unchecked one, and the returned HRESULT is not
                // looked at.
                SHGetKnownFolderPath(FolderDownloadGuid, 0, IntPtr.Zero, out downloadsPath);

                // The loop acts on the first entry that overlaps the chosen folder and returns
                // from inside, so later entries are not checked; returning straight after changing
                // MonitorPath also keeps the foreach from moving on over a modified collection,
                // which would throw.
                foreach (var item in MonitorPath)
                {
                    // Compared up to a separator, so "C:\A" matches "C:\A" and "C:\A\B" but not
                    // "C:\AB".
                    if ((item + "\\").StartsWith(dialog.FileName.TrimEnd('\\') + "\\"))
                    {
                        // Here item is either the chosen folder itself or a folder inside it.
                        if (item != dialog.FileName)
                        {
                            MessageBoxResult msgRes = MessageBoxResult.None;

                            GlobalWpfMgr.DispatcherExecuteNow(() =>
                            {
                                msgRes = MessageBox.Show(Strings.IsAddThatPathMonitor4, Strings.AppTitle, MessageBoxButton.YesNoCancel);
                            });

                            if (msgRes == MessageBoxResult.Cancel)
                            {
                                return;
                            }
                            else if (msgRes == MessageBoxResult.Yes)
                            {
                                MonitorPath.Add(dialog.FileName);

                                // Drops every entry whose text contains item, ignoring case.
                                // Example: list {C:\A\B}, chosen C:\A, answer Yes: after Add it is
                                // {C:\A\B, C:\A}; C:\A\B contains itself and goes, C:\A is shorter
                                // than item and stays, giving {C:\A}. Other sub-folders of C:\A
                                // that do not contain C:\A\B are kept.
                                var remaining = MonitorPath.ToList().Where(it =>
                                {
                                    return it.LastIndexOf(item, StringComparison.CurrentCultureIgnoreCase) < 0;
                                });

                                MonitorPath = new ObservableCollection<string>(remaining.ToList());
                                return;
                            }
                            else if (msgRes == MessageBoxResult.No)
                            {
                                return;
                            }
                        }
                        else
                        {
                            MessageBox.Show(Strings.PathIsInMonitor);
                            return;
                        }
                    }
                    else if (dialog.FileName.StartsWith(item))
                    {
                        // Reached when the chosen path starts with a watched entry; StartsWith
                        // without a comparison argument is culture-sensitive and case-sensitive.
                        if (downloadsPath != null)
                        {
                            // Example: with C:\A watched and C:\A\B chosen, pos is 0 and the
                            // character at 0 + 4 is '\', so the prompt shows; with C:\AB chosen it
                            // is 'B', nothing is asked, and the loop goes on to the next entry, so
                            // the folder can still be added at the end.
                            var pos = dialog.FileName.LastIndexOf(item, StringComparison.OrdinalIgnoreCase);

                            if (pos > -1)
                            {
                                // Asks only when the watched path ends at a separator of the
                                // chosen one, i.e. the chosen folder lies inside it.
                                if (dialog.FileName[pos + item.Length] == '\\')
                                {
                                    MessageBoxResult msgRes = MessageBoxResult.None;

                                    GlobalWpfMgr.DispatcherExecuteNow(() =>
                                    {
                                        msgRes = MessageBox.Show(Strings.IsAddThatPathMonitor3, Strings.AppTitle, MessageBoxButton.YesNoCancel);
                                    });

                                    // msgRes stays None if the lambda has not set it by the time
                                    // DispatcherExecuteNow returns; None is handled like Cancel,
                                    // adding nothing.
                                    if (msgRes == MessageBoxResult.Cancel || msgRes == MessageBoxResult.None)
                                    {
                                        return;
                                    }
                                    else if (msgRes == MessageBoxResult.Yes)
                                    {
                                        // Yes adds the inner folder next to the watched one, which
                                        // stays in the list.
                                        MonitorPath.Add(dialog.FileName);
                                        return;
                                    }
                                    else if (msgRes == MessageBoxResult.No)
                                    {
                                        return;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without a path from SHGetKnownFolderPath the separator check is
                            // skipped, so any entry that is a text prefix of the chosen path
                            // triggers this prompt, C:\AB under C:\A included.
                            MessageBoxResult msgRes = MessageBoxResult.None;

                            GlobalWpfMgr.DispatcherExecuteNow(() =>
                            {
                                msgRes = MessageBox.Show(Strings.IsAddThatPathMonitor2, Strings.AppTitle, MessageBoxButton.YesNoCancel);
                            });

                            if (msgRes == MessageBoxResult.Cancel || msgRes == MessageBoxResult.None)
                            {
                                return;
                            }
                            else if (msgRes == MessageBoxResult.Yes)
                            {
                                MonitorPath.Add(dialog.FileName);
                                return;
                            }
                            else if (msgRes == MessageBoxResult.No)
                            {
                                return;
                            }
                        }
                    }
                }

                // Reached when no entry overlaps the chosen folder, or when entries only share a
                // text prefix with it without a separator after that prefix.
                MonitorPath.Add(dialog.FileName);
            }
        }

        private void DoExecuteSaveMonitorPath()
        {
            var configFiles = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // Entries are joined with the four-character text /r/n, not a line break, and the
            // constructor splits on the same text, so both must change together. Each of the three
            // keys must already exist in appSettings: the indexer returns null for a missing key
            // and .Value would throw.
            configFiles.AppSettings.Settings["MonitorPath"].Value = String.Join("/r/n", MonitorPath);
            configFiles.AppSettings.Settings["MonitorTime"].Value = MonitorTime.ToString();

            if (IsOpenMonitor)
            {
                configFiles.AppSettings.Settings["IsOpenMonitor"].Value = "TRUE";
            }
            else
            {
                configFiles.AppSettings.Settings["IsOpenMonitor"].Value = "FALSE";
            }

            configFiles.Save();
            // ShowBackStageResult becomes the finish callback of the restarted scan, so the result
            // dialog can appear once this window is gone.
            BackStageManager.Instance.RestartScan(MonitorMessageVM.ShowBackStageResult);
            GlobalUserInfo.Instance.IsScanHaveFocus = false;
            ViuCommClass.SetRegPublicPathInfo("IsForeScan", "FALSE");
            ViuCommClass.SetRegPublicPathInfo("MonitorTime", MonitorTime.ToString());
            CloseWindow();
        }

        /// <summary>
        /// Monitoring counts as on if the saved setting reads exactly TRUE or the unsaved
        /// IsOpenMonitor is true. A checked box therefore turns IsForeScan on even when the dialog
        /// closes without saving.
        /// </summary>
        private void DoExcuteClosed()
        {
            var configFiles = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            var config = configFiles.AppSettings.Settings["IsOpenMonitor"].Value;

            if (config == "TRUE" || IsOpenMonitor)
            {
                GlobalUserInfo.Instance.IsScanHaveFocus = false;
                ViuCommClass.SetRegPublicPathInfo("IsForeScan", "TRUE");
            }
        }

        /// <summary>
        /// Clears the CLOSED and LOADED bindings that DoExecuteDlgLoaded set up for the canvas.
        /// </summary>
        private void DoExcuteDlgUnLoaded()
        {
            this.BndEventToCtrl(EVENT_COMMAND.CLOSED, false, "");
            this.BndEventToCtrl(EVENT_COMMAND.LOADED, false, "");
        }

        private void DoExcuteCancel()
        {
            CloseWindow();
        }

        /// <summary>
        /// Shows SelectPath in Explorer: a directory opens as the window's root (/root), and a file
        /// opens its folder with the file selected (/select). A null or empty path does nothing,
        /// and a path that passes neither check shows the not-found message.
        /// </summary>
        private void DoExcuteClickOpen()
        {
            var path = SelectPath;

            try
            {
                if (path == null) return;
            }
            catch
            {
                return;
            }

            if (path == string.Empty) return;

            if (InitialApp.CheckFileIsExit(path, FileAttributes.Directory))
            {
                // The path is wrapped in quotes so a folder with spaces reaches Explorer as one
                // argument.
                Process.Start("explorer.exe", $"/root,\"{path}\"");
            }
            else
            {
                if (InitialApp.CheckFileIsExit(path, FileAttributes.Archive))
                {
                    Process.Start("explorer.exe", "/select,\"" + path + "\"");
                }
                else
                {
                    MessageBox.Show(Strings.FileNotFoundException);
                }
            }
        }

        #endregion

        #region Get or Set 属性

        /// <summary>
        /// P/Invoke for the shell's known-folder lookup; the caller ignores the returned HRESULT
        /// and only tests the out string for null.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern int SHGetKnownFolderPath(
            [MarshalAs(UnmanagedType.LPStruct)] Guid folderRfid,
            uint flags,
            IntPtr token,
            [Out(), MarshalAs(UnmanagedType.LPWStr)]
            out string pszPath);

        /// <summary>
        /// The known-folder id that DoExecuteAddMonitorPath passes to SHGetKnownFolderPath.
        /// </summary>
        private static readonly Guid FolderDownloadGuid = new Guid("{374DE290-123F-4565-9164-39C4925E467B}");

        /// <summary>
        /// Each command getter hands GetCommand a key and a factory; the factory builds a command
        /// that calls the matching private handler.
        /// </summary>
        public DelegateCommand<string> ExecuteSubtractMonitor
        {
            get
            {
                return this.GetCommand<DelegateCommand<string>>(
                    BENUM_COMMAND.ExecuteSubtractMonitor,
                    o => new DelegateCommand<string>(this.DoExecuteSubtractMonitor)
                );
            }
        }

        public DelegateCommand ExecuteAddMonitorPath
        {
            get
            {
                return this.GetCommand<DelegateCommand>(
                    BENUM_COMMAND.ExecuteAddMonitorPath,
                    o => new DelegateCommand(this.DoExecuteAddMonitorPath)
                );
            }
        }

        public DelegateCommand ExecuteSaveMonitorPath
        {
            get
            {
                return this.GetCommand<DelegateCommand>(
                    BENUM_COMMAND.ExecuteSaveMonitorPath,
                    o => new DelegateCommand(this.DoExecuteSaveMonitorPath)
                );
            }
        }

        /// <summary>
        /// isSelectLocked is never set to true, so every change of SelectPath is
        /// forwarded to the control.
        /// </summary>
        private void OnSelectPath_Changed(string oldValue)
        {
            if (!isSelectLocked)
            {
                this.BndEventToCtrl(EVENT_COMMAND.SelectedItemChanged, true, SelectPath);
            }
        }

        public DelegateCommand<object> ExecuteDlgLoaded
        {
            get
            {
                return this.GetCommand<DelegateCommand<object>>(
                    BENUM_COMMAND.ExecuteDlgLoaded,
                    o => new DelegateCommand<object>(this.DoExecuteDlgLoaded)
                );
            }
        }

        public DelegateCommand ExecuteDlgUnLoaded
        {
            get
            {
                return this.GetCommand<DelegateCommand>(
                    BENUM_COMMAND.ExecuteDlgUnLoaded,
                    o => new DelegateCommand(this.DoExcuteDlgUnLoaded)
                );
            }
        }

        public DelegateCommand ExecuteCancel
        {
            get
            {
                return this.GetCommand<DelegateCommand>(
                    BENUM_COMMAND.ExecuteCancel,
                    o => new DelegateCommand(this.DoExcuteCancel)
                );
            }
        }

        public DelegateCommand ExecuteClickOpen
        {
            get
            {
                return this.GetCommand<DelegateCommand>(
                    BENUM_COMMAND.ExecuteClickOpen,
                    o => new DelegateCommand(this.DoExcuteClickOpen)
                );
            }
        }

        public string SelectPath
        {
            get { return Get<string>(); }
            // Set is given OnSelectPath_Changed as its change handler, which passes the new path
            // on to the control.
            set { Set(value, OnSelectPath_Changed); }
        }

        public ObservableCollection<string> MonitorPath
        {
            get { return this.Get<ObservableCollection<string>>(); }
            set { this.Set(value); }
        }

        public bool IsOpenMonitor
        {
            // true is passed to Get as the default; the constructor replaces it with the
            // configured value unless loading throws first.
            get { return this.Get<bool>(true); }
            set { this.Set(value); }
        }

        public int MonitorTime
        {
            get { return this.Get<int>(); }
            set { this.Set(value); }
        }

        #endregion

        /// <summary>
        /// Only a Canvas argument is handled; its Uid identifies the control for the LOADED and
        /// CLOSED bindings, and any other argument leaves the bindings unchanged. Exceptions are
        /// reported through GlobalInitial.ShowException, not rethrown.
        /// </summary>
        private void DoExecuteDlgLoaded(object content)
        {
            try
            {

                if (content is Canvas canvas)
                {
                    this.BndEventToCtrl(EVENT_COMMAND.SelectedItemChanged, false, "TRUE-SelectPath");
                    this.BndEventToCtrl(EVENT_COMMAND.LOADED, true, canvas.Uid);
                    this.BndEventToCtrl(EVENT_COMMAND.CLOSED, false, canvas.Uid);
                }
            }
            catch (Exception e)
            {
                GlobalInitial.ShowException(e);
            }
        }

        public MonitorDlgVM()
        {
            try
            {
                // Set before the config is read so the list is non-null even if a missing key
                // makes .Value throw and the catch below runs.
                this.MonitorPath = new ObservableCollection<string>();
                this.pathList = new List<string>();
                this.isSelectLocked = false;
                this.Closing += DoExcuteClosed;

                var configFiles = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);


                var monitorPath = configFiles.AppSettings.Settings["MonitorPath"].Value;
                var monitorTime = configFiles.AppSettings.Settings["MonitorTime"].Value;
                var isOpenMonitorStr = configFiles.AppSettings.Settings["IsOpenMonitor"].Value;

                // Only the exact text FALSE turns monitoring off; TRUE, false or any other text
                // counts as on.
                var isOpen = isOpenMonitorStr == "FALSE" ? false : true;

                // RemoveEmptyEntries drops blank segments: C:\A/r/n/r/nC:\B yields C:\A and C:\B,
                // and a null or empty value gives an empty list.
                MonitorPath = new ObservableCollection<string>(
                    (string.IsNullOrEmpty(monitorPath)) ? 
                    new List<string>() : monitorPath.Split(new string[] { "/r/n" }, StringSplitOptions.RemoveEmptyEntries).ToList()
                );

                 // Falls back to 10 when the value is empty or fails ViuCommClass.IsNumeric: "30"
                 // gives 30 and "abc" gives 10. If int.Parse still throws, the catch reports it
                 // and IsOpenMonitor keeps its default.
                 MonitorTime = string.IsNullOrEmpty(monitorTime)
                    ? 10
                    : ViuCommClass.IsNumeric(monitorTime, System.Globalization.NumberStyles.Integer)
                    ? int.Parse(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["MonitorTime"].Value)
                    : 10;

                IsOpenMonitor = isOpen;
            }
            catch (Exception e)
            {
                GlobalInitial.ShowException(e);
            }
        }
    }
}
