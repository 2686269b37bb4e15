using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using CloudDriveServer;
using CYSAREX.Common.Helper;
using CYSAREX.Common.Type;
using CYSAREX.HttpDrive;
using CYSAREX.HttpDrive.DropBox;
using CYSAREX.HttpDrive.Type;
using Xunit;

namespace DuplicateFileDeleter.Tests
{
    /// <summary>
    /// The stand-in server serving a temp folder as the drive of every cloud service. The server
    /// listens on the port tests/App.config names for every cloud host (so the classes that use it
    /// share one collection and run one at a time); the browser step of sign-in is done by
    /// requesting the address the program opens.
    /// </summary>
    public abstract class CloudServerTests : IDisposable
    {
        private static readonly string[] HostKeys = { "OneDriveGraphUrl", "OneDriveLoginUrl", "DropboxAuthUrl", "DropboxApiUrl", "DropboxContentUrl", "GoogleAuthUrl", "GoogleTokenUrl", "GoogleDriveApiUrl" };
        protected readonly string _drive = Path.Combine(Path.GetTempPath(), "CloudDriveTests_" + Guid.NewGuid().ToString("N"));
        protected readonly DriveServer _server;

        protected CloudServerTests()
        {
            // Fails before any 002 class reads a host when a setting does not point at the stand-in.
            string baseUrl = ConfigurationManager.AppSettings[HostKeys[0]];
            Assert.All(HostKeys, key => Assert.Equal(baseUrl, ConfigurationManager.AppSettings[key]));
            Directory.CreateDirectory(_drive);
            _server = new DriveServer(_drive);
            // Only the port of the base address is used; the server listens there for every host.
            _server.Start(new Uri(baseUrl).Port);
            // The sign-in page is fetched with a plain GET instead of a browser, so sign-in
            // finishes without a person. Browser is static and stays set for later tests.
            WebSiteHelper.Browser = url =>
            {
                using (WebClient browser = new WebClient())
                {
                    browser.DownloadString(url);
                }
            };
        }

        public void Dispose()
        {
            _server.Stop();
            Directory.Delete(_drive, true);
            // The trash folder lies outside _drive and exists only once something has been
            // trashed.
            if (Directory.Exists(_server.TrashFolder))
            {
                Directory.Delete(_server.TrashFolder, true);
            }
        }

        protected void Write(string rel, string text)
        {
            string path = Path.Combine(_drive, rel);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }
    }

    /// <summary>
    /// 002's OneDrive and Dropbox clients against the stand-in server.
    /// </summary>
    [Collection("Cloud drive server")]
    public class CloudDriveTests : CloudServerTests
    {
        [Fact]
        public void ScanReportsEveryFileOnEveryPageWithEqualHashesForEqualContent()
        {
            Write("x.txt", "same content");
            Write("sub/y.txt", "same content");
            Write("z.txt", "other content");
            // One entry per page makes each listing follow every next-page link; three files mean
            // at least three pages.
            _server.PageSize = 1;
            SignIn();

            foreach (List<DriveFileInfo> files in Scan())
            {
                Assert.Equal(new[] { "x.txt", "y.txt", "z.txt" }, files.Select(f => f.Name));
                // Equal content gives equal hashes even when the files sit in different folders.
                Assert.Equal(files[0].Md5, files[1].Md5);
                Assert.NotEqual(files[0].Md5, files[2].Md5);
                // "same content" is 12 characters, written as 12 bytes.
                Assert.Equal((ulong)"same content".Length, files[0].Size);
            }
            // Scan()[0] is OneDrive; its paths start at "MyDrive", not at the temp folder's name.
            Assert.Equal(Path.Combine("MyDrive", "x.txt"), Scan()[0][0].VirtualPath);
        }

        [Fact]
        public void RemoveMovesToTrashOrDeletesForGoodAndReportsIt()
        {
            Write("a.txt", "a");
            Write("b.txt", "b");
            Write("c.txt", "c");
            SignIn();
            List<DriveFileInfo>[] files = Scan();

            // On OneDrive false moves a.txt to the trash and true deletes b.txt for good.
            Assert.True(OneDriveWrapper.Instance.RemoveFile(files[0][0].Id, "a.txt", false));
            Assert.True(OneDriveWrapper.Instance.RemoveFile(files[0][1].Id, "b.txt", true));
            // The Dropbox call with true still leaves c.txt in the trash, as the asserts below
            // check.
            Assert.True(DropboxDriveWrapper.Instance.RemoveFile(files[1][2].Id, files[1][2].VirtualPath, true));

            // Only the top level of the drive; the trash is checked by name next.
            Assert.Empty(Directory.GetFiles(_drive));
            Assert.Equal(new[] { "a.txt", "c.txt" }, Directory.GetFiles(_server.TrashFolder).Select(Path.GetFileName).OrderBy(n => n));
            // A file that is gone already is reported, not thrown.
            Assert.False(OneDriveWrapper.Instance.RemoveFile(files[0][0].Id, "a.txt", false));
            Assert.False(DropboxDriveWrapper.Instance.RemoveFile(files[1][2].Id, files[1][2].VirtualPath, true));
        }

        [Fact]
        public void AnExpiredTokenIsRefreshedEachTimeItExpires()
        {
            Directory.CreateDirectory(Path.Combine(_drive, "a"));
            // Tokens last 1 s; sleeping 2.1 s before each of the two rounds means each round meets
            // an expired token, so the refreshed token must refresh again.
            _server.ExpiresIn = 1;
            SignIn();
            for (int i = 0; i < 2; i++)
            {
                Thread.Sleep(2100);
                OneDriveWrapper.Instance.GetDriveDireList("root", out CloudStateType oneDriveState);
                DropboxDriveWrapper.Instance.GetDriveDireList("root", out CloudStateType dropboxState);
                Assert.Equal(CloudStateType.CloudLoginSuccess, oneDriveState);
                Assert.Equal(CloudStateType.CloudLoginSuccess, dropboxState);
            }
        }

        [Fact]
        public void NoAnswerAtSignInRefreshListingScanOrRemovalIsReportedAsAFailure()
        {
            int port = new Uri(_server.BaseUrl).Port;
            Action<string> browse = WebSiteHelper.Browser;
            TcpListener dropper = null;
            try
            {
                // After the browser step every request is read and its connection closed unanswered.
                WebSiteHelper.Browser = url => { browse(url); dropper = DropEveryRequest(port); };
                // Sign-in must then return false, not throw or hang.
                Assert.False(OneDriveWrapper.Instance.LoginOneDrive());
                dropper.Stop();
                // The dropper holds the port, so it is stopped before the server is started on it
                // again for the Dropbox sign-in.
                _server.Start(port);
                Assert.False(DropboxDriveWrapper.Instance.LoginDropBox());
                dropper.Stop();
                // The real browser step is restored before the loop signs in for real.
                WebSiteHelper.Browser = browse;
                // Then with a live token, and with an expired one whose refresh gets no answer.
                for (int i = 0; i < 2; i++)
                {
                    // 3600 s outlasts the test, so in round 0 the listing itself gets no answer;
                    // in round 1 the 1 s token has expired after the 2100 ms sleep, so the refresh
                    // gets none.
                    _server.ExpiresIn = i == 0 ? 3600 : 1;
                    _server.Start(port);
                    SignIn();
                    dropper = DropEveryRequest(port);
                    Thread.Sleep(i * 2100);
                    OneDriveWrapper.Instance.GetDriveDireList("root", out CloudStateType oneDriveState);
                    DropboxDriveWrapper.Instance.GetDriveDireList("root", out CloudStateType dropboxState);
                    Assert.Equal(CloudStateType.CloudLoginFail, oneDriveState);
                    Assert.Equal(CloudStateType.CloudLoginFail, dropboxState);
                    // A scan with no answer gives empty lists, not an exception.
                    Assert.All(Scan(), Assert.Empty);
                    Assert.False(OneDriveWrapper.Instance.RemoveFile("x", "x.txt", false));
                    Assert.False(OneDriveWrapper.Instance.RemoveFile("x", "x.txt", true));
                    Assert.False(DropboxDriveWrapper.Instance.RemoveFile("id:x", "/x.txt", true));
                    dropper.Stop();
                }
            }
            finally
            {
                WebSiteHelper.Browser = browse;
                // dropper is null when no browser step ran before a failure.
                dropper?.Stop();
            }
        }

        /// <summary>Stops the server and, on its port, reads each request and closes the connection without an answer.</summary>
        private TcpListener DropEveryRequest(int port)
        {
            _server.Stop();
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            // ReuseAddress lets the listener bind the port the server has just released, which may
            // still be held by closing connections.
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    // Loops until Stop makes AcceptTcpClient throw; as a background thread it
                    // cannot keep the test process alive.
                    while (true)
                    {
                        using (TcpClient client = listener.AcceptTcpClient())
                        using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII))
                        {
                            int length = 0;
                            // Header lines are read up to the empty line, keeping the last
                            // Content-Length seen.
                            for (string line = reader.ReadLine(); !string.IsNullOrEmpty(line); line = reader.ReadLine())
                            {
                                // The substring skips the 15 characters of "Content-Length:";
                                // int.Parse allows the spaces around the number.
                                length = line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase) ? int.Parse(line.Substring(15)) : length;
                            }
                            // The body is read so the whole request is consumed before the close;
                            // with no Content-Length the length stays 0.
                            reader.ReadBlock(new char[length], 0, length);
                        }
                    }
                }
                catch (Exception)
                {
                    // stopped
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        private static void SignIn()
        {
            Assert.True(OneDriveWrapper.Instance.LoginOneDrive());
            Assert.True(DropboxDriveWrapper.Instance.LoginDropBox());
        }

        /// <summary>The whole drive as each client's scan reports it (OneDrive, then Dropbox), by name.</summary>
        private static List<DriveFileInfo>[] Scan()
        {
            // Both clients start from the folder id "root".
            List<DriveDireInfo> root = new List<DriveDireInfo> { new DriveDireInfo("root", "root", true, "") };
            List<DriveFileInfo> oneDrive = new List<DriveFileInfo>();
            List<DriveFileInfo> dropbox = new List<DriveFileInfo>();
            Action<List<DriveFileInfo>> toOneDrive = oneDrive.AddRange;
            Action<List<DriveFileInfo>> toDropbox = dropbox.AddRange;
            OneDriveWrapper.Instance.AnalysisDriveFileInfoEventAction += toOneDrive;
            DropboxDriveWrapper.Instance.AnalysisDriveFileInfoEventAction += toDropbox;
            OneDriveWrapper.Instance.StartScan(root);
            DropboxDriveWrapper.Instance.StartScan(root);
            // The handlers are removed as soon as StartScan returns, so only batches raised during
            // the call are collected.
            OneDriveWrapper.Instance.AnalysisDriveFileInfoEventAction -= toOneDrive;
            DropboxDriveWrapper.Instance.AnalysisDriveFileInfoEventAction -= toDropbox;
            // Sorted by name so tests can index files as x, y, z or a, b, c.
            return new[] { oneDrive.OrderBy(f => f.Name).ToList(), dropbox.OrderBy(f => f.Name).ToList() };
        }
    }
}
