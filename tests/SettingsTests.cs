using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DuplicateFileDeleter.BLL;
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
            new FilterSuffix(FileCategory.Other).ResetSetting();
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
        public void TheAddressListIsSavedBesideTheSettingsAndTheAppSettingsAreRead()
        {
            FileCollectConfig.WriteConfig("someone@example.com");

            var saved = Newtonsoft.Json.JsonConvert.DeserializeObject<CollectConfig>(File.ReadAllText(Path.Combine(_root, "CollectConfig.json")));
            Assert.Equal(new[] { "someone@example.com", "" }, saved.email);
            Assert.Equal("127.0.0.1:8080", AppConfigHelper.Instance.DownloadServiceUrl);
        }

        [Fact]
        public void ExtensionsSavedForACategoryAreReadBackAfterARestartAndSteerTheNextScan()
        {
            Write("A/report.txt", "text");
            Write("B/report copy.txt", "text");
            Write("A/data.dat", "data");
            Write("B/data copy.DAT", "data");
            var parameter = ScanParameter.GetInstance();
            parameter.ExtensionCategory.Clear();
            parameter.ExtensionCategory.Add((int)FileCategory.Document);

            // What the file-type dialog saves for Documents ("dat| .DAT" from its text box).
            new DuplicateFileMgr(FileCategory.Document).Condition.GetFilterData<FilterSuffix>().Suffix.List = "dat| .DAT".Split('|').ToList();
            FileCategoryEx.Save(FileCategory.Document);
            // A restart: the shipped list again, then what the start reads back.
            new FilterSuffix(FileCategory.Document).ResetSetting();
            FileCategoryEx.Load();

            Assert.Equal(new[] { "dat" }, FileCategoryEx.DictExts[FileCategory.Document]);
            Assert.Equal(new[] { "data copy.DAT", "data.dat" }, Assert.Single(RunScan()));
        }

        [Fact]
        public void SavingACategoryKeepsTheOtherListsAndRefusesOnlyAClashTheUserMade()
        {
            var other = new DuplicateFileMgr(FileCategory.Other).Condition.GetFilterData<FilterSuffix>();
            other.Suffix.List = new List<string> { "dat2" };

            // A save resets the duplicate-check settings of video, image and other.
            foreach (var category in new[] { FileCategory.Video, FileCategory.Photo, FileCategory.Other })
                new DuplicateFileMgr(category).GetDUCondition<FilterSuffix>().ResetSetting();

            Assert.Equal(new[] { "dat2" }, FileCategoryEx.DictExts[FileCategory.Other]);
            // The save's clash check: Pictures unchanged clashes with no list (though Video and Audio
            // ship some of its extensions too); Documents with what the user put in Other or Pictures does.
            var pictures = FileCategoryEx.DictExts[FileCategory.Photo];
            Assert.All(new[] { FileCategory.Video, FileCategory.Audio, FileCategory.Document, FileCategory.Other },
                category => Assert.Equal("", new DuplicateFileMgr(category).Condition.GetFilterData<FilterSuffix>().IsContaintAny(pictures, FileCategory.Photo)));
            var documents = new List<string> { "pdf", ".DAT2", "jpg" };
            Assert.Equal("dat2", other.IsContaintAny(documents, FileCategory.Document));
            Assert.Equal("jpg", new FilterSuffix(FileCategory.Photo).IsContaintAny(documents, FileCategory.Document));
        }
    }
}
