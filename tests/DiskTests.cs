using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using DuplicateFileDeleter.BLL.FileClean;
using DuplicateFileDeleter.Controls;
using DuplicateFileDeleter.Helper.DiskHelper;
using DuplicateFileDeleter.Models.DiskModels;
using Xunit;

namespace DuplicateFileDeleter.Tests
{
    /// <summary>
    /// Each test gets a fresh instance, so every test starts from the same four-entry tree and
    /// Dispose removes whatever that test added.
    /// </summary>
    public class DiskTests : IDisposable
    {
        /// <summary>
        /// The GUID gives each instance its own folder, so tests running side by side never share
        /// files.
        /// </summary>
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
            // The delete is recursive, so it also removes the "old", "big" and "moved" folders
            // that one test adds.
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Single throws when the name is missing or occurs twice, so each lookup also asserts that
        /// the name occurs exactly once.
        /// </summary>
        private static DiskFileSystemItem Child(DiskFileSystemItem item, string name) => item.Children.Single(c => c.Name == name);

        [Fact]
        public void ScanBuildsTheSizeTreeBiggestFirstWithCountsAndLevels()
        {
            var builder = new DiskFileSystemBuilder();
            Assert.True(builder.AddOrUpdateDirectory(_dir));
            var scanned = builder.GetLiveHierarchy().Children.Single();

            // 450 = 100 + 300 + 50. The empty folder adds 0.
            Assert.Equal(450UL, scanned.Size);
            Assert.Equal(3, scanned.TotalFileCount);
            // Folders and files are sorted together by size, largest first: sub 350, a.bin 100,
            // empty 0.
            Assert.Equal(new[] { "sub", "a.bin", "empty" }, scanned.Children.Select(c => c.Name));
            var sub = Child(scanned, "sub");
            Assert.Equal(350UL, sub.Size);
            Assert.Equal(2, sub.TotalFileCount);
            var c = Child(Child(sub, "deep"), "c.bin");
            // The first entry sits above the scanned folder and is skipped. The rest run from the
            // top down to the file's own folder.
            Assert.Equal(new[] { scanned, sub, Child(sub, "deep") }, c.ParentsReverse.Skip(1));
            Assert.Equal(0UL, Child(scanned, "empty").Size);
        }

        [Fact]
        public void AFolderAddedAgainIsReadAfreshNotTwice()
        {
            var builder = new DiskFileSystemBuilder();
            builder.AddOrUpdateDirectory(_dir);
            File.Delete(Path.Combine(_dir, "a.bin"));
            // Adding the same path again replaces the earlier node. A double count would give 450
            // + 350 = 800 here.
            Assert.True(builder.AddOrUpdateDirectory(_dir));
            var scanned = builder.GetLiveHierarchy().Children.Single();

            Assert.Equal(350UL, scanned.Size);
            Assert.Equal(new[] { "sub", "empty" }, scanned.Children.Select(c => c.Name));
            // The file list is rebuilt as well, so the deleted a.bin does not linger in it.
            Assert.Equal(new[] { "b.bin", "c.bin" }, builder.GetFiles().Select(f => f.Name).OrderBy(n => n));
        }

        [Fact]
        public void BigFileListHoldsEveryFileBiggestFirst()
        {
            var builder = new DiskFileSystemBuilder();
            builder.AddOrUpdateDirectory(_dir);
            var list = new DiskFileListBuilder();
            list.Build(builder.GetLiveHierarchy().Children);
            // The files are flattened out of every level and sorted by size: b 300, a 100, c 50.
            Assert.Equal(new[] { "b.bin", "a.bin", "c.bin" }, list.AllFiles.Select(f => f.Name));
        }

        [Fact]
        public void AFolderThatCannotBeListedIsSkippedAndReported()
        {
            var builder = new DiskFileSystemBuilder();
            Assert.True(builder.AddOrUpdateDirectory(_dir));
            // An unreadable path returns false and adds no node. The earlier scan stays as it was.
            Assert.False(builder.AddOrUpdateDirectory(Path.Combine(_dir, "missing")));
            Assert.Single(builder.GetLiveHierarchy().Children);
        }

        [Fact]
        public void ACancelledScanKeepsNothingOfTheCancelledLevel()
        {
            // The token is cancelled before the scan starts, so not even the top folder is kept.
            var builder = new DiskFileSystemBuilder { CancellationToken = new CancellationToken(true) };
            builder.AddOrUpdateDirectory(_dir);
            Assert.Empty(builder.GetLiveHierarchy().Children);
        }

        /// <summary>
        /// The disk page's clean: checked items as CallBackDiskFile takes them (a checked folder
        /// stands for what it holds), each handed to the page's cleaner for the mode, and what left
        /// the disk leaves the tree and the big-file list (RemoveSizeOrDeleteItemLock).
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void CheckedFoldersAndFilesAreCleanedAndWhatStaysKeepsItsSize(bool moveToFolder)
        {
            // These additions raise the scanned total to 510: d.bin 20 and e.bin 40.
            Directory.CreateDirectory(Path.Combine(_dir, "old"));
            File.WriteAllBytes(Path.Combine(_dir, "old", "d.bin"), new byte[20]);
            Directory.CreateDirectory(Path.Combine(_dir, "big"));
            File.WriteAllBytes(Path.Combine(_dir, "big", "e.bin"), new byte[40]);
            var builder = new DiskFileSystemBuilder();
            builder.AddOrUpdateDirectory(_dir);
            var list = new DiskFileListBuilder();
            var scanned = builder.GetLiveHierarchy().Children.Single();
            list.Build(new[] { scanned });
            var moveTo = Path.Combine(_dir, "moved");
            // A folder named "empty" already exists at the target, so moving "empty" must choose
            // "empty(1)".
            Directory.CreateDirectory(Path.Combine(moveTo, "empty"));
            FileCleaner<DiskFileSystemItem> cleaner = moveToFolder
                ? new FileMoveDire<DiskFileSystemItem> { MoveToPath = moveTo }
                : (FileCleaner<DiskFileSystemItem>)new FileDelete<DiskFileSystemItem>();

            foreach (var name in new[] { "old", "empty", "a.bin", "sub", "big" })
                Child(scanned, name).SetFlag(true);
            var sub = Child(scanned, "sub");
            var kept = Child(Child(sub, "deep"), "c.bin");
            // With c.bin unchecked, sub is no longer fully checked. Only b.bin is cleaned out of
            // it, and sub itself stays.
            kept.SetFlag(false);
            var big = Child(scanned, "big");
            if (moveToFolder)
                big.Size = ulong.MaxValue / 2; // the move-to folder has no room for it
            // A null flag counts as unchecked here.
            var files = scanned.GetFilesFromLoopFolder().Where(a => a.IsFlag ?? false).ToList();
            // This drops every item whose ancestor is also listed. d.bin and e.bin go with their
            // folders, and nothing is cleaned twice.
            files = files.Where(a => !a.ParentsReverse.Any(b => files.Contains(b))).ToList();
            foreach (var item in files)
            {
                cleaner.ExcuteClean(item);
                // Only what really left the disk is taken out of the list and the tree. The
                // refused move of big keeps it in both.
                if (!File.Exists(item.FullPath) && !Directory.Exists(item.FullPath))
                {
                    // A folder takes every file under it out of the size list, and a file takes
                    // only itself.
                    list.RemoveSizeCount(item.IsDirectory ? item.GetFilesFromLoopFolder() : new List<DiskFileSystemItem> { item });
                    builder.RemoveItem(item);
                }
            }
            // The result is discarded. The asserts below read sizes from the tree as this call
            // leaves it, where big reads 40 again.
            builder.GetLiveHierarchy();

            Assert.Equal(new[] { "a.bin", "b.bin", "big", "empty", "old" }, files.Select(f => f.Name).OrderBy(n => n));
            Assert.False(new[] { "old", "empty", "a.bin", Path.Combine("sub", "b.bin") }.Any(n => File.Exists(Path.Combine(_dir, n)) || Directory.Exists(Path.Combine(_dir, n))));
            Assert.True(File.Exists(kept.FullPath));
            Assert.Equal(new[] { "sub" }.Concat(moveToFolder ? new[] { "big" } : new string[0]), scanned.Children.Select(c => c.Name));
            // 350 − 300 = 50, because only c.bin remains under sub.
            Assert.Equal(50UL, sub.Size);
            if (moveToFolder)
            {
                Assert.Equal(40UL, big.Size);
                Assert.Equal(new[] { "c.bin", "e.bin" }, list.AllFiles.Select(f => f.Name).OrderBy(n => n));
                Assert.Equal(20, new FileInfo(Path.Combine(moveTo, "old", "d.bin")).Length);
                Assert.True(Directory.Exists(Path.Combine(moveTo, "empty(1)")));
                Assert.Equal(new[] { 100L, 300L }, new[] { "a.bin", "b.bin" }.Select(n => new FileInfo(Path.Combine(moveTo, n)).Length));
            }
            else
            {
                Assert.Equal(new[] { "c.bin" }, list.AllFiles.Select(f => f.Name));
                // Delete mode leaves the target untouched except for the folder made above.
                Assert.Equal(new[] { "empty" }, Directory.GetFileSystemEntries(moveTo).Select(Path.GetFileName));
            }
        }

        [Fact]
        public void StoragesReadBackFromTheirCompactFormInARow()
        {
            // The cases run from all-zero to large values, plus null. Each must come back field
            // for field.
            var storages = new[]
            {
                new StorageInfo { Offset = 0, Start = 0, Size = 0 },
                new StorageInfo { Offset = 10000, Start = 4094, Size = 1048576 },
                new StorageInfo { Offset = 80000000000, Start = 123456789, Size = 4095UL * 16777216 },
                null
            };
            // The leading byte makes decoding start at an offset other than zero, so the position
            // argument is really honoured.
            var data = new List<byte> { 7 };
            foreach (var storage in storages)
                data.AddRange(StorageInfo.Compress(storage));

            var position = 1;
            foreach (var storage in storages)
            {
                var read = StorageInfo.UnCompress(data.ToArray(), position);
                // Item1 is the number of bytes consumed. The sum must land exactly at the end, so
                // no record, null included, over- or under-reads.
                position += read.Item1;
                // Comparing as nullables keeps a null record distinct from one of zeros.
                Assert.Equal(new[] { storage?.Offset, storage?.Start, storage?.Size }, new[] { read.Item2?.Offset, read.Item2?.Start, read.Item2?.Size });
            }
            Assert.Equal(data.Count, position);
        }

        [Fact]
        public void DiskContractsSerializeAndReadBack()
        {
            // DeepClone goes through protobuf serialization. A member that is not serialized comes
            // back at its default, and the non-default values here would catch that.
            var wrapper = ProtoBuf.Serializer.DeepClone(new DiskWrapper { Disks = { new Disk { Name = "disk0", IsExternal = true } }, Volumes = { new DiskPartition { Name = "C", DiskIndex = 1 } } });
            Assert.Equal(new object[] { "disk0", true, "C", 1 }, new object[] { wrapper.Disks.Single().Name, wrapper.Disks[0].IsExternal, wrapper.Volumes.Single().Name, wrapper.Volumes[0].DiskIndex });

            var param = ProtoBuf.Serializer.DeepClone(new ScanParam { DiskIndex = 2, DiskInfo = new Disk { Index = 2, TotalSize = 1UL << 40 }, ScanSearch = new ScanSearchParam { FileMinSize = 10 } });
            Assert.Equal(new[] { 2, 2, 10 }, new[] { param.DiskIndex, param.DiskInfo.Index, (int)param.ScanSearch.FileMinSize });
            // 1 << 40 is beyond the range of int and uint, so this checks that the full ulong
            // width survives.
            Assert.Equal(1UL << 40, param.DiskInfo.TotalSize);

            var files = ProtoBuf.Serializer.DeepClone(new DiskDataWrapper { Uuid = "u", File_list = new List<DiskFile> { new DiskFile { FullPath = "C:\\a.bin", Size = 5 } } });
            Assert.Equal(new object[] { "u", "C:\\a.bin", 5UL }, new object[] { files.Uuid, files.File_list.Single().FullPath, files.File_list[0].Size });
        }

        [Fact]
        public void TreeMapTilesFillTheAreaInProportionToSizeWithoutOverlap()
        {
            // The sizes sum to 1000, so each tile's expected area is 20000 × size / 1000. For
            // example, 600 gives 12000, and the final 0 gives an empty tile.
            var sizes = new List<long> { 600, 250, 100, 40, 10, 0 };
            var rects = TreeMapLayout.Squarify(sizes, 0, 0, 200, 100);

            Assert.Equal(sizes.Count, rects.Count);
            for (var i = 0; i < sizes.Count; i++)
            {
                Assert.Equal(200 * 100 * sizes[i] / 1000.0, rects[i][2] * rects[i][3], 6);
                // The 1e-9 margin absorbs floating-point rounding at the edges.
                Assert.True(rects[i][0] >= -1e-9 && rects[i][1] >= -1e-9);
                Assert.True(rects[i][0] + rects[i][2] <= 200 + 1e-9 && rects[i][1] + rects[i][3] <= 100 + 1e-9);
            }
            for (var i = 0; i < sizes.Count; i++)
                for (var j = i + 1; j < sizes.Count; j++)
                {
                    var overlapW = Math.Min(rects[i][0] + rects[i][2], rects[j][0] + rects[j][2]) - Math.Max(rects[i][0], rects[j][0]);
                    var overlapH = Math.Min(rects[i][1] + rects[i][3], rects[j][1] + rects[j][3]) - Math.Max(rects[i][1], rects[j][1]);
                    // Tiles count as overlapping only when both extents are positive. Tiles that
                    // share an edge give 0.
                    Assert.False(overlapW > 1e-9 && overlapH > 1e-9, $"tiles {i} and {j} overlap");
                }
        }
    }
}
