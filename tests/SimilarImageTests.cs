using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using DuplicateFileApi;
using DuplicateFileDeleter.BLL;
using DuplicateFileDeleter.Enums.SimlarImage;
using Xunit;

namespace DuplicateFileDeleter.Tests
{
    public class SimilarImageTests : IDisposable
    {
        /// <summary>
        /// xUnit builds one instance per test, so each test gets its own folder.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "SimilarImageTests_" + Guid.NewGuid().ToString("N"));

        public SimilarImageTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            // The manager's events are static, so every test leaves it reset for the next one.
            SimilarImageManager.ResetComplete();
            Directory.Delete(_dir, true);
        }

        /// <summary>Draws a picture of shapes; the seed moves and colours them.</summary>
        private string Draw(string name, int seed)
        {
            string path = Path.Combine(_dir, name);
            using (var bmp = new Bitmap(240, 180))
            {
                using (var g = Graphics.FromImage(bmp))
                {
                    var rnd = new Random(seed);
                    Func<Color> colour = () => Color.FromArgb(rnd.Next(200), rnd.Next(200), rnd.Next(200));
                    using (var back = new LinearGradientBrush(new Rectangle(0, 0, 240, 180), colour(), colour(), rnd.Next(360)))
                        g.FillRectangle(back, 0, 0, 240, 180);
                    for (int i = 0; i < 6; i++)
                    {
                        using (var brush = new SolidBrush(colour()))
                            g.FillEllipse(brush, rnd.Next(200), rnd.Next(140), 20 + rnd.Next(100), 20 + rnd.Next(80));
                    }
                }
                bmp.Save(path, name.EndsWith(".jpg") ? ImageFormat.Jpeg : ImageFormat.Png);
            }
            return path;
        }

        /// <summary>Runs the search as the page does and waits for its end.</summary>
        private List<PhotoGroup> Scan(double threshold, List<StructProgressData> progress = null, Action onProgress = null)
        {
            var groups = new List<PhotoGroup>();
            var done = new ManualResetEventSlim();
            // The lock guards the list in case groups arrive on another thread than the test.
            SimilarImageManager.ScanedDataAction += g => { lock (groups) groups.Add(g); };
            SimilarImageManager.ScanProessAction += p => { progress?.Add(p); onProgress?.Invoke(); };
            SimilarImageManager.ScanCompleteAction += done.Set;
            SimilarImageManager.StartScanData(new List<string> { _dir }, threshold);
            // The 60-second limit turns a search that never completes into a failure instead of a
            // hung run.
            Assert.True(done.Wait(TimeSpan.FromSeconds(60)), "no ScanCompleteAction");
            SimilarImageManager.ResetComplete();
            return groups;
        }

        private static string[] Names(PhotoGroup group)
        {
            return group.Photos.Select(p => Path.GetFileName(p.FilePath)).OrderBy(n => n).ToArray();
        }

        [Fact]
        public void NonPicturesAndBrokenPicturesAreSkipped()
        {
            Draw("a.png", 1);
            File.Copy(Path.Combine(_dir, "a.png"), Path.Combine(_dir, "copy.png"));
            File.WriteAllText(Path.Combine(_dir, "notes.txt"), "not a picture");
            // A few bytes named .jpg that no decoder can read as a whole picture.
            File.WriteAllBytes(Path.Combine(_dir, "broken.jpg"), new byte[] { 0xFF, 0xD8, 0xFF, 1, 2, 3 });
            var progress = new List<StructProgressData>();

            var groups = Scan(90, progress);

            // Only the picture and its byte copy form a group; neither the text file nor the
            // unreadable JPEG joins it.
            Assert.Equal(new[] { "a.png", "copy.png" }, Names(Assert.Single(groups)));
            Assert.Equal(3, progress.Count);
        }

        [Fact]
        public void StopEndsTheSearchAndStillCompletes()
        {
            for (int i = 0; i < 20; i++)
                Draw(i + ".png", 1);
            var progress = new List<StructProgressData>();

            // Stop is the progress callback, so the search stops at its first report: one report
            // and no groups, although all 20 pictures are identical.
            var groups = Scan(90, progress, SimilarImageManager.Stop);

            Assert.Empty(groups);
            Assert.Single(progress);
        }

        [Fact]
        public void AutoSelectRulesNameTheRightPhoto()
        {
            // Each rule lands on a different photo, e.g. size 30 is biggest (index 1), year 2021
            // is newest (index 2).
            var photos = new[]
            {
                new { Size = 10L, Time = new DateTime(2020, 1, 1), Pixels = 500L },
                new { Size = 30L, Time = new DateTime(2019, 1, 1), Pixels = 100L },
                new { Size = 20L, Time = new DateTime(2021, 1, 1), Pixels = 900L },
            };
            Func<AutoSelectType, int> pick = type => Array.IndexOf(photos,
                AutoSelectRule.Pick(photos, type, p => p.Size, p => p.Time, p => p.Pixels));

            Assert.Equal(1, pick(AutoSelectType.Biggest));
            Assert.Equal(0, pick(AutoSelectType.Smallest));
            Assert.Equal(2, pick(AutoSelectType.Newest));
            Assert.Equal(1, pick(AutoSelectType.Oldest));
            Assert.Equal(2, pick(AutoSelectType.HighestResolution));
            // IndexOf gives -1 when Pick returns nothing from the array.
            Assert.Equal(-1, pick(AutoSelectType.Reverse));
        }
    }
}
