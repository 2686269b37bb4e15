using System.Linq;
using DuplicateFileDeleter.BLL.Excute;
using DuplicateFileDeleter.Enums.Base;
using DuplicateFileDeleter.Service;
using Xunit;

namespace DuplicateFileDeleter.Tests
{
    /// <summary>
    /// The cloud duplicate search as the program joins it: the cloud path page's state signs in to
    /// the drive picked, then the scan page runs ScanManager with its scan type and folders; against
    /// the stand-in server (CloudServerTests).
    /// </summary>
    [Collection("Cloud drive server")]
    public class CloudScanTests : CloudServerTests
    {
        private static readonly WebSelectType[] Drives = { WebSelectType.OneDrive, WebSelectType.Dropbox, WebSelectType.GoogleDrive };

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

        private void SignInAndScanGroupTheFilesOfEqualContent(WebSelectType drive)
        {
            Write("x.txt", "same content");
            Write("sub/y.txt", "same content");
            // The same size, other content: no duplicate.
            Write("z.txt", "same_content");
            RunningState state = new RunningState { WebDiskType = drive };
            Assert.True(state.SignIn());

            ScanManager manager = Scan(state);

            Assert.Empty(manager.ErrorFolders);
            Assert.Equal(new[] { "x.txt", "y.txt" }, Assert.Single(manager.RootFileGroups.AllFileGroups).Files.Select(f => f.FileName).OrderBy(n => n));
        }

        [Fact]
        public void EveryPageOfEveryFolderIsScanned()
        {
            Write("a.txt", "one");
            Write("b/a.txt", "one");
            Write("b/c/d.txt", "two");
            Write("e/f.txt", "two");
            Write("g.txt", "three");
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
                    Assert.Equal(new[] { "root" }, manager.ErrorFolders);
                    Assert.Empty(manager.RootFileGroups.AllFileGroups);
                }
            }
        }

        private static ScanManager Scan(RunningState state)
        {
            ScanManager manager = new ScanManager(state.ScanType, state.Folders);
            manager.Start();
            manager.Wait();
            return manager;
        }
    }
}
