using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using DuplicateFileDeleter.BLL;
using DuplicateFileDeleter.BLL.Factory;
using DuplicateFileDeleter.BLL.FileClean;
using DuplicateFileDeleter.Enums.Base;
using DuplicateFileDeleter.Helper;
using DuplicateFileDeleter.Models;
using DuplicateFileDeleter.Models.Scan;
using Xunit;
using FileStatus = DuplicateFileDeleter.Enums.DuplicateFile.FileStatus;

namespace DuplicateFileDeleter.Tests
{
    /// <summary>
    /// Removing the checked files as the results page does (CleanManager and the cleaners of
    /// FileCleanerFactory), on files under the temp folder. The recycle bin goes through the Windows
    /// shell and is not run here.
    /// </summary>
    public class CleanTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own folder, and Dispose
        /// removes it.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "CleanTests_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_root))
                Directory.Delete(_root, true);
        }

        /// <summary>
        /// A file checked for removal, as RootFileGroups.GetSelectedFiles gives it.
        /// </summary>
        private IScanFileInfo Checked(string relativePath, string text)
        {
            string path = Path.Combine(_root, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return new ScanFileInfo(path) { IsSelected = true };
        }

        /// <summary>
        /// CleanManager is one shared instance, so the handlers are attached only around this
        /// removal; left attached, they would also catch the events of later tests.
        /// </summary>
        internal static CleanManager<IScanFileInfo> Clean(CleanType cleanType, List<IScanFileInfo> files, string moveToPath, List<CleanUpdateInfo> updates)
        {
            var manager = CleanManager<IScanFileInfo>.Instance;
            using (var finished = new ManualResetEventSlim())
            {
                Action<string> onFinished = statistic => finished.Set();
                // The lock lets updates be added from a thread other than the test's.
                Action<CleanUpdateInfo> onUpdate = info => { lock (updates) updates.Add(info); };
                manager.CleanFinished += onFinished;
                manager.UpdateInfo += onUpdate;
                manager.Clean(cleanType, files, moveToPath);
                // Fails the test rather than hanging when CleanFinished does not come within 10 s.
                Assert.True(finished.Wait(10000));
                manager.CleanFinished -= onFinished;
                manager.UpdateInfo -= onUpdate;
            }
            // This is the shared instance, so read its CleanedFiles and ErrorPaths before the next
            // Clean.
            return manager;
        }

        [Fact]
        public void DeleteRemovesTheCheckedFilesAndReportsProgressAndSummary()
        {
            var first = Checked("a/one.txt", "12345");
            var second = Checked("b/two.txt", "1234567");
            var vanished = Checked("b/gone.txt", "x");
            // The entry stays checked but its file is gone, so the manager must report it in
            // ErrorPaths rather than stop.
            File.Delete(vanished.FullPath);
            var updates = new List<CleanUpdateInfo>();

            var manager = Clean(CleanType.Delete, new List<IScanFileInfo> { first, second, vanished }, null, updates);

            Assert.False(File.Exists(first.FullPath));
            Assert.False(File.Exists(second.FullPath));
            // Sorted by path so the test does not rely on the order the manager removes in.
            Assert.Equal(new[] { first, second }, manager.CleanedFiles.OrderBy(f => f.FullPath));
            // 12 = 5 bytes of "12345" + 7 of "1234567"; the missing file's byte is not counted.
            Assert.Equal(12ul, manager.CleanedSize);
            Assert.Equal(FileStatus.Deleted, first.FileStatus);
            Assert.Equal(new[] { vanished.FullPath }, manager.ErrorPaths);
            // A file that could not be removed keeps Delete and never becomes Deleted.
            Assert.Equal(FileStatus.Delete, vanished.FileStatus);
            Assert.Contains(updates, info => info.ScanHandleType == ScanHandleType.Clean && info.CurrentPercent == 100f);
            // Finish comes after the 100 percent Clean update, as the last update of all.
            Assert.Equal(ScanHandleType.Finish, updates.Last().ScanHandleType);
        }

        [Fact]
        public void StartingTheManagerAgainReportsTheNextRemovalOnce()
        {
            var manager = Clean(CleanType.Delete, new List<IScanFileInfo> { Checked("a/one.txt", "1") }, null, new List<CleanUpdateInfo>());
            // Start on a manager that has already run; the next removal must still raise
            // CleanFinished once, not once per Start.
            manager.Start();
            int finishes = 0;
            Action<string> count = statistic => Interlocked.Increment(ref finishes);
            // Attached only after the first removal, so the count covers just the second one.
            manager.CleanFinished += count;

            Clean(CleanType.Delete, new List<IScanFileInfo> { Checked("a/two.txt", "2") }, null, new List<CleanUpdateInfo>());
            // Waits on the cleaner Create gives for Delete before the count is read.
            FileCleanerFactory<IScanFileInfo>.Create(CleanType.Delete).Wait();
            manager.CleanFinished -= count;

            Assert.Equal(1, finishes);
        }

        [Fact]
        public void MoveToFolderGivesANewNameOnAClashAndReportsAMissingFile()
        {
            string target = Path.Combine(_root, "target");
            Directory.CreateDirectory(target);
            // A file of the same name already in the target; the move must not overwrite it.
            File.WriteAllText(Path.Combine(target, "same.txt"), "already there");
            var clash = Checked("src/same.txt", "moved");
            var other = Checked("src/other.txt", "other");
            var missing = Checked("src/missing.txt", "x");
            File.Delete(missing.FullPath);

            var manager = Clean(CleanType.MoveToDirectory, new List<IScanFileInfo> { clash, other, missing }, target, new List<CleanUpdateInfo>());

            Assert.Equal("already there", File.ReadAllText(Path.Combine(target, "same.txt")));
            // The moved file gets "(1)" before the extension instead.
            Assert.Equal("moved", File.ReadAllText(Path.Combine(target, "same(1).txt")));
            Assert.Equal("other", File.ReadAllText(Path.Combine(target, "other.txt")));
            Assert.False(File.Exists(clash.FullPath));
            Assert.Equal(2, manager.CleanedFiles.Count);
            Assert.Equal(new[] { missing.FullPath }, manager.ErrorPaths);
        }

        [Fact]
        public void MoveToFolderLeavesAFileTheTargetHasNoRoomFor()
        {
            var big = Checked("src/big.bin", "small on disk");
            // The recorded Size, not the few bytes on disk, is what the room check sees; half of
            // ulong.MaxValue is more than any disk holds.
            big.Size = ulong.MaxValue / 2;

            var manager = Clean(CleanType.MoveToDirectory, new List<IScanFileInfo> { big }, Path.Combine(_root, "target"), new List<CleanUpdateInfo>());

            Assert.True(File.Exists(big.FullPath));
            Assert.Equal(FileStatus.DirSizeNotEnough, big.FileStatus);
            Assert.Empty(manager.CleanedFiles);
            Assert.Equal(new[] { big.FullPath }, manager.ErrorPaths);
        }

        [Fact]
        public void AutomaticRemovalStopsAtTheCapWithoutAPurchase()
        {
            // Properties.Settings.MaxLimitNoPurSizeB: 20 MB, or as many files.
            const long cap = 20 * 1024 * 1024;
            // AutoRemove is a shared setting; it is set back to false in finally so it does not
            // carry into other tests.
            TSUI.Services.Config.Instance.ScanConfig.AutoRemove = true;
            try
            {
                // 20 * 1024 * 1024 = 20,971,520; one more than the cap gives true, exactly the cap
                // gives false.
                Assert.True(PathHelper.CheckIsNeedRemove(true, (int)cap + 1, 0, cap, false, 0));
                Assert.False(PathHelper.CheckIsNeedRemove(true, (int)cap, 0, cap, false, 0));
            }
            finally
            {
                TSUI.Services.Config.Instance.ScanConfig.AutoRemove = false;
            }
        }

        [Fact]
        public void SimilarRemovalIsSkippedOnlyWhenTheMoveFolderLacksRoom()
        {
            TSUI.Services.Config.Instance.ScanConfig.AutoRemove = true;
            try
            {
                // Only the last argument changes: at 100 the removal is not skipped, at 99 it is.
                Assert.False(PathHelper.CheckIsNeedRemove(true, 0, 1, 100, true, 100));
                Assert.True(PathHelper.CheckIsNeedRemove(true, 0, 1, 100, true, 99));
            }
            finally
            {
                TSUI.Services.Config.Instance.ScanConfig.AutoRemove = false;
            }
        }

        [Fact]
        public void TheFullSuffixKeepsEveryPartAfterTheName()
        {
            // The suffix starts at the first dot, so "backup.tar.gz" keeps ".tar.gz"; a name with
            // no dot gives "".
            Assert.Equal(".tar.gz", PathHelper.GetFullExt("backup.tar.gz"));
            Assert.Equal("", PathHelper.GetFullExt("gz"));
        }
    }
}
