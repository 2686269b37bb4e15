using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using DuplicateFileDeleter.Controls;
using DuplicateFileDeleter.Helper.DiskHelper;
using DuplicateFileDeleter.Models.DiskModels;
using Xunit;

namespace DuplicateFileDeleter.Tests
{
    public class DiskTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "disktests-" + Guid.NewGuid().ToString("N"));

        // dir/a.bin 100, dir/sub/b.bin 300, dir/sub/deep/c.bin 50, dir/empty/
        public DiskTests()
        {
            Directory.CreateDirectory(Path.Combine(_dir, "sub", "deep"));
            Directory.CreateDirectory(Path.Combine(_dir, "empty"));
            File.WriteAllBytes(Path.Combine(_dir, "a.bin"), new byte[100]);
            File.WriteAllBytes(Path.Combine(_dir, "sub", "b.bin"), new byte[300]);
            File.WriteAllBytes(Path.Combine(_dir, "sub", "deep", "c.bin"), new byte[50]);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private static DiskFileSystemItem Child(DiskFileSystemItem item, string name) => item.Children.Single(c => c.Name == name);

        [Fact]
        public void ScanBuildsTheSizeTreeBiggestFirstWithCountsAndLevels()
        {
            var builder = new DiskFileSystemBuilder();
            Assert.True(builder.AddOrUpdateDirectory(_dir));
            var scanned = builder.GetLiveHierarchy().Children.Single();

            Assert.Equal(450UL, scanned.Size);
            Assert.Equal(3, scanned.TotalFileCount);
            Assert.Equal(new[] { "sub", "a.bin", "empty" }, scanned.Children.Select(c => c.Name));
            var sub = Child(scanned, "sub");
            Assert.Equal(350UL, sub.Size);
            Assert.Equal(2, sub.TotalFileCount);
            var c = Child(Child(sub, "deep"), "c.bin");
            Assert.Equal(new[] { scanned, sub, Child(sub, "deep") }, c.ParentsReverse.Skip(1));
            Assert.Equal(0UL, Child(scanned, "empty").Size);
        }

        [Fact]
        public void ASecondBuildAndTheScanPoolCountGiveTheSameSizes()
        {
            var builder = new DiskFileSystemBuilder();
            builder.AddOrUpdateDirectory(_dir);
            builder.GetLiveHierarchy();
            var scanned = builder.GetLiveHierarchy().Children.Single();
            Assert.Equal(450UL, scanned.Size);
            Assert.Equal(350UL, Child(scanned, "sub").Size);

            var pool = new ConcurrentDictionary<DiskFileSystemPoolConstRuleParameter, List<DiskFileSystemItem>>();
            pool[new DiskFileSystemPoolConstRuleParameter(_dir)] = new List<DiskFileSystemItem> { scanned };
            new DiskFileSystemPoolUnSequenceManager(pool).FastCountFile();
            Assert.Equal(450UL, scanned.Size);
            Assert.Equal(3, scanned.TotalFileCount);
        }

        [Fact]
        public void BigFileListHoldsEveryFileBiggestFirst()
        {
            var builder = new DiskFileSystemBuilder();
            builder.AddOrUpdateDirectory(_dir);
            var list = new DiskFileListBuilder();
            list.Build(builder.GetLiveHierarchy().Children);
            Assert.Equal(new[] { "b.bin", "a.bin", "c.bin" }, list.AllFiles.Select(f => f.Name));
        }

        [Fact]
        public void AFolderThatCannotBeListedIsSkippedAndReported()
        {
            var builder = new DiskFileSystemBuilder();
            Assert.True(builder.AddOrUpdateDirectory(_dir));
            Assert.False(builder.AddOrUpdateDirectory(Path.Combine(_dir, "missing")));
            Assert.Single(builder.GetLiveHierarchy().Children);
        }

        [Fact]
        public void ACancelledScanKeepsNothingOfTheCancelledLevel()
        {
            var builder = new DiskFileSystemBuilder { CancellationToken = new CancellationToken(true) };
            builder.AddOrUpdateDirectory(_dir);
            Assert.Empty(builder.GetLiveHierarchy().Children);
        }

        [Fact]
        public void CleanedFilesLeaveTheTreeAndTheListWithSizesUpdated()
        {
            var builder = new DiskFileSystemBuilder();
            builder.AddOrUpdateDirectory(_dir);
            var list = new DiskFileListBuilder();
            var scanned = builder.GetLiveHierarchy().Children.Single();
            list.Build(new[] { scanned });
            var sub = Child(scanned, "sub");
            var deleted = Child(Child(sub, "deep"), "c.bin");
            var moved = Child(sub, "b.bin");

            // delete one, move the other out of the scanned folder, as the cleaners do
            File.Delete(deleted.FullPath);
            File.Move(moved.FullPath, Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));
            foreach (var item in new[] { deleted, moved })
            {
                list.RemoveSizeCount(new List<DiskFileSystemItem> { item });
                builder.RemoveItem(item);
            }
            builder.GetLiveHierarchy();

            Assert.Equal(100UL, scanned.Size);
            Assert.Equal(1, scanned.TotalFileCount);
            Assert.Equal(0UL, sub.Size);
            Assert.Equal(new[] { "a.bin" }, list.AllFiles.Select(f => f.Name));
        }

        [Fact]
        public void TreeMapTilesFillTheAreaInProportionToSizeWithoutOverlap()
        {
            var sizes = new List<long> { 600, 250, 100, 40, 10, 0 };
            var rects = TreeMapLayout.Squarify(sizes, 0, 0, 200, 100);

            Assert.Equal(sizes.Count, rects.Count);
            for (var i = 0; i < sizes.Count; i++)
            {
                Assert.Equal(200 * 100 * sizes[i] / 1000.0, rects[i][2] * rects[i][3], 6);
                Assert.True(rects[i][0] >= -1e-9 && rects[i][1] >= -1e-9);
                Assert.True(rects[i][0] + rects[i][2] <= 200 + 1e-9 && rects[i][1] + rects[i][3] <= 100 + 1e-9);
            }
            for (var i = 0; i < sizes.Count; i++)
                for (var j = i + 1; j < sizes.Count; j++)
                {
                    var overlapW = Math.Min(rects[i][0] + rects[i][2], rects[j][0] + rects[j][2]) - Math.Max(rects[i][0], rects[j][0]);
                    var overlapH = Math.Min(rects[i][1] + rects[i][3], rects[j][1] + rects[j][3]) - Math.Max(rects[i][1], rects[j][1]);
                    Assert.False(overlapW > 1e-9 && overlapH > 1e-9, $"tiles {i} and {j} overlap");
                }
        }

        [Fact]
        public void TreeMapOfNothingGivesEmptyTiles()
        {
            Assert.All(TreeMapLayout.Squarify(new List<long> { 0, 0 }, 0, 0, 50, 50), r => Assert.Equal(0, r[2] * r[3]));
        }
    }
}
