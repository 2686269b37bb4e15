using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DuplicateFileDeleter.BLL;
using DuplicateFileDeleter.BLL.Config;
using DuplicateFileDeleter.BLL.Excute;
using DuplicateFileDeleter.BLL.Filter;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Helper;
using DuplicateFileDeleter.Models.Scan;
using Xunit;
using FileCategory = DuplicateFileDeleter.Enums.DuplicateFile.FileCategory;
using ScanType = DuplicateFileDeleter.Enums.DuplicateFile.ScanType;

// The settings are the program's process-wide state (Scan, ScanParameter, the category lists), which
// every scan reads: the test classes that change them must not run at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DuplicateFileDeleter.Tests
{
    /// <summary>
    /// The settings the dialogs keep (SQLite key/value file, ConfigManager files, the scan options and
    /// extension lists) and how the next scan honours them.
    /// </summary>
    public class SettingsTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "SettingsTests_" + Guid.NewGuid().ToString("N"));
        private readonly string _oldDataBase = SQLiteConfigHelper.DataBasePath;

        public SettingsTests()
        {
            SQLiteConfigHelper.DataBasePath = Path.Combine(_root, "Config.db");
        }

        public void Dispose()
        {
            SQLiteConfigHelper.DataBasePath = _oldDataBase;
            Scan.ExceptFolders.Clear();
            Scan.ExceptFolderName.Clear();
            ScanParameter.GetInstance().ExtensionCategory.Clear();
            ScanParameter.GetInstance().ExtensionCategory.Add(DuplicateFileCategory.Duplicate);
            new FilterSuffix(FileCategory.Document).ResetSetting();
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            if (Directory.Exists(_root))
                Directory.Delete(_root, true);
        }

        private string Write(string relativePath, string text)
        {
            string path = Path.Combine(_root, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        private List<List<string>> RunScan()
        {
            var manager = new ScanManager(ScanType.Content, new List<string> { Path.Combine(_root, "A"), Path.Combine(_root, "B") });
            manager.Start();
            manager.Wait();
            return manager.RootFileGroups.AllFileGroups.Select(group => group.Files.Select(file => Path.GetFileName(file.FullPath)).OrderBy(name => name).ToList()).ToList();
        }

        [Fact]
        public void ExcludedFoldersSavedByTheDialogAreReadBackAtStartAndSkippedByTheNextScan()
        {
            Write("A/a.txt", "twice");
            Write("B/Excluded/a copy.txt", "twice");
            Write("A/b.txt", "also twice");
            Write("B/b copy.txt", "also twice");
            string excluded = Path.Combine(_root, "B", "Excluded");
            // The dialogs save the list as "A;B;".
            SQLiteConfigHelper.SetValue("ExcludePath", excluded + ";" + Path.Combine(_root, "Elsewhere") + ";");

            Scan.LoadExceptFolders();

            Assert.Equal(new[] { excluded, Path.Combine(_root, "Elsewhere") }, Scan.ExceptFolderName);
            Assert.Equal(Scan.ExceptFolderName, Scan.ExceptFolders.Select(path => path.PathString));
            Assert.Equal(new[] { "b copy.txt", "b.txt" }, Assert.Single(RunScan()));
        }

        [Fact]
        public void ExtensionsSavedForACategoryAndTheChosenCategorySteerTheNextScan()
        {
            Write("A/report.txt", "text");
            Write("B/report copy.txt", "text");
            Write("A/data.dat", "data");
            Write("B/data copy.DAT", "data");
            var parameter = ScanParameter.GetInstance();
            parameter.ExtensionCategory.Clear();
            parameter.ExtensionCategory.Add((int)FileCategory.Document);

            // What the file-type dialog saves for Documents ("dat | .Txt" from its text box).
            new DuplicateFileMgr(FileCategory.Document).GetDUCondition<FilterSuffix>().Suffix.List = "dat| .DAT".Split('|').ToList();

            Assert.Equal(new[] { "dat" }, FileCategoryEx.DictExts[FileCategory.Document]);
            Assert.Equal(new[] { "data copy.DAT", "data.dat" }, Assert.Single(RunScan()));
        }

        [Fact]
        public void ResetRestoresTheDefaultExtensionListAndWhatACategoryShares()
        {
            var documents = new DuplicateFileMgr(FileCategory.Document);
            var filter = documents.GetDUCondition<FilterSuffix>();
            filter.Suffix.List = new List<string> { "mp4", "dat" };

            Assert.Equal("mp4", filter.IsContaintAny(new List<string> { "MP4", "avi" }));
            Assert.Equal(new[] { "mp4" }, documents.RelationshipAPI.getIncludeExcludeChildCategoryList(filter.Suffix.List));
            Assert.Equal(new[] { "dat" }, filter.SuffixExceptOverlap(FileCategoryEx.DictExts[FileCategory.Video]).Suffix.List);

            filter.ResetSetting();

            Assert.Equal(FileCategoryEx.DefDictExts[FileCategory.Document], FileCategoryEx.DictExts[FileCategory.Document]);
            Assert.Equal(FileCategory.Document, "docx".GetFileCategory());
            Assert.False(new DuplicateFileMgr(FileCategory.None).Condition.IsUse);
        }

        [Fact]
        public void SQLiteValuesWithQuotesRoundTripAndASaveReplacesTheOldValue()
        {
            string value = @"C:\It's ""here"";D:\x'); DROP TABLE Config; --;";
            SQLiteConfigHelper.SetValue("ExcludePath", "old");
            SQLiteConfigHelper.SetValue("ExcludePath", value);
            SQLiteConfigHelper.SetValue("Other 'key'", "");

            Assert.Equal(value, SQLiteConfigHelper.GetValue("ExcludePath"));
            Assert.Equal("", SQLiteConfigHelper.GetValue("Other 'key'"));
            Assert.Null(SQLiteConfigHelper.GetValue("Missing"));
        }

        [Fact]
        public void ConfigTypesKeepFilesOfTheirOwn()
        {
            ConfigManager.Instance.SaveAsync(new TempConfig { UserEmail = "user@example.org" }).Wait();
            ConfigManager.Instance.SaveAsync(new MonitorConfig { MonitorTime = 17, MonitorFolder = new List<string> { @"C:\Watched" } }).Wait();

            Assert.Equal("user@example.org", ConfigManager.Instance.Load<TempConfig>().UserEmail);
            var monitor = ConfigManager.Instance.Load<MonitorConfig>();
            Assert.Equal(17, monitor.MonitorTime);
            Assert.Equal(new[] { @"C:\Watched" }, monitor.MonitorFolder);
        }
    }
}
