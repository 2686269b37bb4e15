using System.Collections.Generic;
using System.IO;
using System.Linq;
using DuplicateFileDeleter.BLL;
using DuplicateFileDeleter.BLL.Excute;
using DuplicateFileDeleter.Enums.Base;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Models;
using DuplicateFileDeleter.Models.Scan;
using DuplicateFileDeleter.Service;
using Xunit;
using FileStatus = DuplicateFileDeleter.Enums.DuplicateFile.FileStatus;

namespace DuplicateFileDeleter.Tests
{
    /// <summary>
    /// The cloud duplicate search as the program joins it: the cloud path page's state signs in to
    /// the drive picked, then the scan page runs ScanManager with its scan type and folders; against
    /// the stand-in server (CloudServerTests); then the checked duplicate goes through CleanManager
    /// and the drive's cleaner.
    /// </summary>
    [Collection("Cloud drive server")]
    public class CloudScanTests : CloudServerTests
    {
        /// <summary>
        /// The three arrays go by index: Drives[i] with ToTrash[i] and Remove[i].
        /// </summary>
        private static readonly WebSelectType[] Drives = { WebSelectType.OneDrive, WebSelectType.Dropbox, WebSelectType.GoogleDrive };
        private static readonly CleanType[] ToTrash = { CleanType.ODMoveToTrash, CleanType.DbMoveToTrash, CleanType.GDMoveToTrash };
        private static readonly CleanType[] Remove = { CleanType.ODFileRemove, CleanType.DbFileRemove, CleanType.GDFileRemove };

        [Fact]
        public void OneDriveScanGroupsEqualContentByQuickXorHash()
        {
            SignInAndScanGroupTheFilesOfEqualContent(WebSelectType.OneDrive);
        }

        [Fact]
        public void DropboxScanGroupsEqualContentByContentHash()
        {
            SignInAndScanGroupTheFilesOfEqualContent(WebSelectType.Dropbox);
        }

        [Fact]
        public void GoogleDriveScanGroupsEqualContentByMd5Checksum()
        {
            SignInAndScanGroupTheFilesOfEqualContent(WebSelectType.GoogleDrive);
        }

        private FileGroupInfo SignInAndScanGroupTheFilesOfEqualContent(WebSelectType drive)
        {
            Write("x.txt", "same content");
            Write("sub/y.txt", "same content");
            // The same size, other content: no duplicate.
            Write("z.txt", "same_content");
            // The same name and size, other content; on Google Drive Docs, which have no md5Checksum.
            Write("doc.gdoc", "doc one");
            Write("sub/doc.gdoc", "doc two");
            RunningState state = new RunningState { WebDiskType = drive };
            // The cloud path page's state signs in; Scan then takes its ScanType and Folders.
            Assert.True(state.SignIn());

            ScanManager manager = Scan(state);

            Assert.Empty(manager.ErrorFolders);
            // Only x.txt and y.txt group; z.txt and the two .gdoc files have equal sizes but other
            // content.
            FileGroupInfo group = Assert.Single(manager.RootFileGroups.AllFileGroups);
            Assert.Equal(new[] { "x.txt", "y.txt" }, group.Files.Select(f => f.FileName).OrderBy(n => n));
            return group;
        }

        [Fact]
        public void TheCheckedDuplicateGoesToTheTrashOfEachDrive()
        {
            for (int i = 0; i < Drives.Length; i++)
            {
                // Each round writes x.txt and y.txt again, so a duplicate exists for every drive.
                IScanFileInfo file = CheckOneDuplicate(Drives[i]);

                CleanManager<IScanFileInfo> manager = CleanTests.Clean(ToTrash[i], new List<IScanFileInfo> { file }, null, new List<CleanUpdateInfo>());

                Assert.Equal(new[] { file }, manager.CleanedFiles);
                Assert.Empty(Directory.GetFiles(_drive, file.FileName, SearchOption.AllDirectories));
                // All drives share one trash folder, so after round i it holds i + 1 files.
                Assert.Equal(i + 1, Directory.GetFiles(_server.TrashFolder, "*", SearchOption.AllDirectories).Length);
            }
        }

        [Fact]
        public void TheCheckedDuplicateIsRemovedForGoodButDropboxRefusesAndReportsIt()
        {
            for (int i = 0; i < Drives.Length; i++)
            {
                IScanFileInfo file = CheckOneDuplicate(Drives[i]);
                bool refused = Drives[i] == WebSelectType.Dropbox;

                CleanManager<IScanFileInfo> manager = CleanTests.Clean(Remove[i], new List<IScanFileInfo> { file }, null, new List<CleanUpdateInfo>());

                // Dropbox refuses removal for good: nothing is cleaned, its path is reported and
                // the file stays on the drive.
                Assert.Equal(refused ? new IScanFileInfo[0] : new[] { file }, manager.CleanedFiles);
                Assert.Equal(refused ? new[] { file.FullPath } : new string[0], manager.ErrorPaths);
                Assert.Equal(refused ? 1 : 0, Directory.GetFiles(_drive, file.FileName, SearchOption.AllDirectories).Length);
            }
            // No removal for good ever went through the trash, so the folder was never made.
            Assert.False(Directory.Exists(_server.TrashFolder));
        }

        /// <summary>The duplicate the scan page's auto check marks for removal.</summary>
        private IScanFileInfo CheckOneDuplicate(WebSelectType drive)
        {
            FileGroupInfo group = SignInAndScanGroupTheFilesOfEqualContent(drive);
            // AutoSelectNew must mark exactly one of the two; Single fails when none or both are
            // marked.
            group.CheckAll(AutoSelectTypeModel.AutoSelectNew);
            return group.Files.Single(f => f.FileStatus == FileStatus.Delete);
        }

        [Fact]
        public void EveryPageOfEveryFolderIsScanned()
        {
            Write("a.txt", "one");
            Write("b/a.txt", "one");
            Write("b/c/d.txt", "two");
            Write("e/f.txt", "two");
            Write("g.txt", "three");
            // One entry per page, with files two folders deep, so every folder's listing spans
            // pages. "one" and "two" each make a pair; "three" stays alone, giving [2, 2].
            _server.PageSize = 1;
            foreach (WebSelectType drive in Drives)
            {
                RunningState state = new RunningState { WebDiskType = drive };
                Assert.True(state.SignIn());

                ScanManager manager = Scan(state);

                Assert.Equal(new[] { 2, 2 }, manager.RootFileGroups.AllFileGroups.Select(g => g.Files.Count));
            }
        }

        [Fact]
        public void ARefusedTokenOrADroppedConnectionEndsTheScanWithTheFolderReported()
        {
            Write("x.txt", "same");
            Write("y.txt", "same");
            foreach (WebSelectType drive in Drives)
            {
                // Signed in once per drive; the scans below use new states that are not signed in
                // again.
                Assert.True(new RunningState { WebDiskType = drive }.SignIn());
            }
            for (int i = 0; i < 2; i++)
            {
                // First the server answers 401, then nothing listens any more.
                if (i == 0)
                {
                    _server.RevokeTokens();
                }
                else
                {
                    _server.Stop();
                }
                foreach (WebSelectType drive in Drives)
                {
                    ScanManager manager = Scan(new RunningState { WebDiskType = drive });

                    Assert.True(manager.IsFinished);
                    // The scan still finishes, with the root folder reported and no groups.
                    Assert.Equal(new[] { "root" }, manager.ErrorFolders);
                    Assert.Empty(manager.RootFileGroups.AllFileGroups);
                }
            }
        }

        private static ScanManager Scan(RunningState state)
        {
            // Built as the scan page builds it; Wait blocks until the scan is done.
            ScanManager manager = new ScanManager(state.ScanType, state.Folders);
            manager.Start();
            manager.Wait();
            return manager;
        }
    }
}
