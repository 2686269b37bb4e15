using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DuplicateFileDeleter.BLL;
using DuplicateFileDeleter.BLL.Excute;
using DuplicateFileDeleter.BLL.FileScan.ContentScan;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Helper;
using DuplicateFileDeleter.Models.GoogleDrive;
using DuplicateFileDeleter.Models.Scan;
using Xunit;
using ScanType = DuplicateFileDeleter.Enums.DuplicateFile.ScanType;

namespace DuplicateFileDeleter.Tests
{
    /// <summary>
    /// The duplicate search as the scan page runs it (ScanManager), on folders under the temp folder.
    /// </summary>
    public class ScanTests : IDisposable
    {
        /// <summary>
        /// The GUID gives each instance its own folder tree.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "ScanTests_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_root))
                Directory.Delete(_root, true);
        }

        private string Write(string relativePath, byte[] content)
        {
            string path = Path.Combine(_root, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, content);
            return path;
        }

        private string Write(string relativePath, string text)
        {
            return Write(relativePath, Encoding.UTF8.GetBytes(text));
        }

        private ScanManager RunScan(ScanType scanType, params string[] folders)
        {
            var manager = new ScanManager(scanType, folders.Select(folder => Path.Combine(_root, folder)).ToList());
            manager.Start();
            // Wait blocks until every stage has finished, so the results are complete when read.
            manager.Wait();
            return manager;
        }

        private static List<string> Paths(FileGroupInfo group)
        {
            return group.Files.Select(file => file.FullPath).OrderBy(path => path).ToList();
        }

        [Fact]
        public void EqualFilesInTwoFoldersFormOneGroupAndAutoSelectKeepsTheOldest()
        {
            string original = Write("A/photo.jpg", "the same picture");
            string copy = Write("B/sub/photo copy.jpg", "the same picture");
            // This file differs only in letter case, so it must not join the group. With
            // notes.txt, 4 files are counted in all.
            Write("B/other.jpg", "The Same Picture");
            Write("A/notes.txt", "only once");
            // The original is 3 days older, so "select new" picks the copy and keeps the original.
            File.SetLastWriteTime(original, DateTime.Now.AddDays(-3));
            var manager = new ScanManager(ScanType.Content, new List<string> { Path.Combine(_root, "A"), Path.Combine(_root, "B") });
            var updates = new List<ScanUpdateInfo>();
            List<string> errors = null;
            // The handlers are attached before Start so that no update is missed.
            manager.UpdateInfo += updates.Add;
            manager.ScanFinished += errorFolders => errors = errorFolders;

            manager.Start();
            manager.Wait();

            var group = Assert.Single(manager.RootFileGroups.AllFileGroups);
            Assert.Equal(new[] { original, copy }.OrderBy(path => path), Paths(group));
            Assert.Empty(errors);
            Assert.Equal(4ul, updates.Last().AllCount);
            var all = manager.AggregateInfo.CategoryInfos.First();
            Assert.True(all.IsCategoryAll);
            // The "all" category counts only the files in duplicate groups, 2 here.
            Assert.Equal(2u, all.FileCount);

            manager.RootFileGroups.CheckAll(AutoSelectTypeModel.AutoSelectNew);
            Assert.Equal(copy, Assert.Single(manager.RootFileGroups.GetSelectedFiles()).FullPath);
            Assert.Equal(true, ((DuplicateFileDeleter.Models.ScanFileInfo)group.Files.Single(file => file.FullPath == copy)).IsSelected);
        }

        [Fact]
        public void FilesOfEqualSizeGroupOnlyWhenTheWholeContentIsEqual()
        {
            // Larger than the 10 MiB up to which the low code hashes whole files: only the whole
            // content stage sees that the last byte differs.
            var content = new byte[11 * 1024 * 1024];
            new Random(7).NextBytes(content);
            string first = Write("A/big.bin", content);
            string second = Write("B/big.bin", content);
            // The flip comes after both writes, so first and second stay equal and the third
            // differs only in its last byte.
            content[content.Length - 1] ^= 0xFF;
            Write("B/big changed.bin", content);

            var group = Assert.Single(RunScan(ScanType.Content, "A", "B").RootFileGroups.AllFileGroups);
            Assert.Equal(new[] { first, second }.OrderBy(path => path), Paths(group));
        }

        [Fact]
        public void FilesShorterThanTheBlockPlanAreHashedAndGrouped()
        {
            // The low code plans 4 blocks of 1 byte here: the last two start at or past the end.
            string first = Write("A/tiny.txt", "ab");
            string second = Write("B/tiny copy.txt", "ab");
            // Same size as "ab", differing only in the second byte.
            Write("B/other.txt", "ac");

            var group = Assert.Single(RunScan(ScanType.Content, "A", "B").RootFileGroups.AllFileGroups);
            Assert.Equal(new[] { first, second }.OrderBy(path => path), Paths(group));
        }

        [Fact]
        public void TheFolderTidyDropsOnlyFoldersInsideAnotherWhateverTheirOrder()
        {
            string data = Path.Combine(_root, "Data"), data2 = Path.Combine(_root, "Data2"), sub = Path.Combine(data, "Sub");

            // Sub is dropped because it lies inside Data. Data2 stays even though its name begins
            // with "Data".
            Assert.Equal(new[] { data, data2 }, PathTidyHelper.FilterPath(new List<string> { sub, data2, data }));
            Assert.Equal(new[] { data, data2 }, PathTidyHelper.GetRecycleBin(new List<string> { sub, data2, data }));
            // Drive folders are tidied by Name with the same rule.
            var folders = new[] { sub, data, data2 }.Select(name => new GoogleDriveFolder { Name = name }).ToList();
            Assert.Equal(new[] { data, data2 }, PathTidyHelper.FilterGooglePath(folders).Select(folder => folder.Name));
        }

        [Fact]
        public void ExcludedFoldersZeroByteAndHiddenFilesAreSkippedAsSet()
        {
            // There are three pairs: zero-byte, one split by the exclusion, and hidden. With all
            // three settings applied no group remains, and without them each pair forms a group.
            Write("A/empty.txt", "");
            Write("B/empty.txt", "");
            Write("A/a.txt", "twice");
            Write("B/Excluded/a.txt", "twice");
            var hidden = new[] { Write("A/.hidden.txt", "hidden"), Write("B/.hidden copy.txt", "hidden") };
            foreach (var path in hidden)
                File.SetAttributes(path, File.GetAttributes(path) | FileAttributes.Hidden);
            // The parameters are a shared instance, so values set here outlive the test.
            var parameter = ScanParameter.GetInstance();
            try
            {
                Scan.ExceptFolderName.Add(Path.Combine(_root, "B", "Excluded"));
                parameter.NotScanZeroByteFile = true;
                parameter.NotScanHiddenFile = true;
                Assert.Empty(RunScan(ScanType.Content, "A", "B").RootFileGroups.AllFileGroups);

                Scan.ExceptFolderName.Clear();
                parameter.NotScanZeroByteFile = false;
                parameter.NotScanHiddenFile = false;
                Assert.Equal(3, RunScan(ScanType.Content, "A", "B").RootFileGroups.AllFileGroups.Count);
            }
            finally
            {
                Scan.ExceptFolderName.Clear();
                parameter.NotScanHiddenFile = true;
            }
        }

        [Fact]
        public void NameScanGroupsFilesOfOneNameWhateverTheirContent()
        {
            string first = Write("A/Report.txt", "first version");
            string second = Write("B/report.TXT", "second, longer version");
            // This file has the same content as Report.txt but a different name, so a name scan
            // leaves it out.
            Write("B/other.txt", "first version");

            var group = Assert.Single(RunScan(ScanType.FileName, "A", "B").RootFileGroups.AllFileGroups);
            Assert.Equal(new[] { first, second }.OrderBy(path => path), Paths(group));
        }

        [Fact]
        public void AStopEndsAStageAndOnlyAMissingFolderIsReported()
        {
            // Without a stop this stage waits for files for ever (no EndAddOperateFiles).
            var stage = new LowContentScanner();
            bool finished = false;
            stage.OperateFinished += (type, errors, last) => finished = true;
            stage.Start();
            // The stop comes straight after the start. OperateFinished must still fire.
            stage.Stop();
            stage.Wait();
            Assert.True(finished);

            Write("A/a.txt", "one file");
            Directory.CreateDirectory(Path.Combine(_root, "Empty"));
            // "Empty" exists but holds no files. Only the folder that does not exist counts as an
            // error.
            var manager = RunScan(ScanType.Content, "A", "Missing", "Empty");
            Assert.True(manager.IsFinished);
            Assert.Equal(new[] { Path.Combine(_root, "Missing") }, manager.ErrorFolders);
        }
    }
}
