/*
 * Tests for DuplicateFileScanService that run real scans over temporary folders and judge them
 * only through progress events. Each event whose DuplicateFiles is set carries one group of equal
 * files, so a test finds the groups by filtering those events. Other events report counters such
 * as TotalScannedFiles, FilesProcessed and ScanProgress. The options choose what makes files equal
 * (hash or size, with or without the name) and which sizes are skipped. The last test deletes
 * files through Clean and checks its own events.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Services.DuplicateFileScan;
using Services.Models.Antispyware;
using Xunit;

namespace Tests
{
    public class DuplicateFileScanTests
    {
        /// <summary>
        /// The handler is attached before Scan is awaited, so every event raised during the scan
        /// lands in the list in the order it was raised.
        /// </summary>
        private static async Task<List<DuplicateFileScanProgessEventArgs>> Scan(DuplicateScanOptions options, CancellationToken token, params string[] paths)
        {
            var events = new List<DuplicateFileScanProgessEventArgs>();
            var service = new DuplicateFileScanService();
            service.DuplicateFileScanProgressUpdated += (s, e) => events.Add(e);
            await service.Scan(paths.ToList(), options, token);
            return events;
        }

        private static List<List<FindDataInfo>> Groups(List<DuplicateFileScanProgessEventArgs> events)
        {
            return events.Where(e => e.DuplicateFiles != null).Select(e => e.DuplicateFiles).ToList();
        }

        [Fact]
        public async Task HashScanIgnoringNamesReportsEqualContentOnceAsOneGroup()
        {
            using (var temp = new TempFolder())
            {
                var original = temp.File("a.txt", "same content");
                var copy1 = temp.File(@"sub/b.txt", "same content");
                var copy2 = temp.File(@"sub/deeper/c.dat", "same content");
                temp.File("other.txt", "diff content");

                // The sub folder is also under the first path: its files must count once.
                var events = await Scan(new DuplicateScanOptions { MatchHash = true, IgnoreName = true },
                    CancellationToken.None, temp.Path, Path.Combine(temp.Path, "sub"));

                var group = Assert.Single(Groups(events));
                // Both sides are sorted because only the group's members are checked, not their
                // order; other.txt has different content and stays out.
                Assert.Equal(new[] { copy2, copy1, original }.OrderBy(p => p), group.Select(f => f.FullPath).OrderBy(p => p));
                Assert.Single(group.Select(f => f.GroupId).Distinct());
                // Four files exist (a, b, c and other), so 4 shows that passing sub a second time
                // did not count b and c twice.
                Assert.Equal(4, events.Single(e => e.Operation == DuplicateFileScanOperation.AnalyzingSubFoldersDone).TotalScannedFiles);
                var last = events.Last(e => e.Operation == DuplicateFileScanOperation.TakingFileHashes);
                Assert.Equal(4, last.FilesProcessed);
                Assert.Equal(1.0, last.ScanProgress);
            }
        }

        [Fact]
        public async Task SizeLimitsLeaveOutFilesAboveAndBelowTheirMegabytes()
        {
            using (var temp = new TempFolder())
            {
                var small1 = temp.File("small1.txt", "tiny");
                temp.File("small2.txt", "tiny");
                var big1 = Path.Combine(temp.Path, "big1.bin");
                // 2 * 1024 * 1024 zero bytes make a 2 MB file, above the 1 MB limits used below,
                // while "tiny" is 4 bytes, below them.
                File.WriteAllBytes(big1, new byte[2 * 1024 * 1024]);
                File.Copy(big1, Path.Combine(temp.Path, "big2.bin"));

                // With IgnoreAbove at 1 MB only the two small files remain and form one group;
                // with IgnoreBelow at 1 MB only the two big copies remain.
                var above = Groups(await Scan(new DuplicateScanOptions { MatchHash = true, IgnoreName = true, IgnoreAbove = true, IgnoreAboveMB = 1 },
                    CancellationToken.None, temp.Path));
                var below = Groups(await Scan(new DuplicateScanOptions { MatchHash = true, IgnoreName = true, IgnoreBelow = true, IgnoreBelowMB = 1 },
                    CancellationToken.None, temp.Path));

                Assert.Contains(small1, Assert.Single(above).Select(f => f.FullPath));
                Assert.Equal(2, Assert.Single(above).Count);
                Assert.Contains(big1, Assert.Single(below).Select(f => f.FullPath));
                Assert.Equal(2, Assert.Single(below).Count);
            }
        }

        [Fact]
        public async Task NameSensitiveScanSplitsEqualContentWithDifferentNames()
        {
            using (var temp = new TempFolder())
            {
                var first = temp.File("a.txt", "same content");
                // This file has the same content and a name that differs only in case, and the
                // hash scan below still groups it with a.txt. b.txt has the same content under
                // another name and is left out.
                var second = temp.File(@"sub/A.TXT", "same content");
                temp.File("b.txt", "same content");
                var bySize1 = temp.File("c.txt", "xyz");
                var bySize2 = temp.File(@"sub/c.txt", "abc");

                var byHash = Groups(await Scan(new DuplicateScanOptions { MatchHash = true }, CancellationToken.None, temp.Path));
                // By size, c.txt ("xyz") and sub/c.txt ("abc") share a name and a 3-byte size and
                // form one group. a.txt with A.TXT, 12 bytes each, forms the other, hence two
                // groups.
                var bySize = Groups(await Scan(new DuplicateScanOptions { MatchSize = true }, CancellationToken.None, temp.Path));

                Assert.Equal(new[] { first, second }.OrderBy(p => p), Assert.Single(byHash).Select(f => f.FullPath).OrderBy(p => p));
                Assert.Equal(2, bySize.Count);
                Assert.Contains(bySize, g => g.Select(f => f.FullPath).OrderBy(p => p).SequenceEqual(new[] { bySize1, bySize2 }.OrderBy(p => p)));
                // Separate groups must carry separate GroupId values, while the first test showed
                // that one group shares a single GroupId.
                Assert.NotEqual(bySize[0][0].GroupId, bySize[1][0].GroupId);
            }
        }

        [Fact]
        public async Task ScanCancelledBeforeItStartsReportsNoGroup()
        {
            using (var temp = new TempFolder())
            {
                temp.File("a.txt", "same");
                temp.File("b.txt", "same");

                // The token is cancelled before Scan is called, so no group event may be raised
                // even though a.txt and b.txt are equal.
                var events = await Scan(new DuplicateScanOptions { MatchHash = true, IgnoreName = true }, new CancellationToken(true), temp.Path);

                Assert.Empty(Groups(events));
            }
        }

        [Fact]
        public async Task CleanDeletesTheFilesAndEndsWithCompleted()
        {
            using (var temp = new TempFolder())
            {
                var files = new[] { temp.File("a.txt"), temp.File(@"sub/b.txt") };
                var events = new List<DuplicateFileCleanProgessEventArgs>();
                var service = new DuplicateFileScanService();
                service.DuplicateFileCleanProgressUpdated += (s, e) => events.Add(e);

                await service.Clean(files.Select(f => new FindDataInfo { FullPath = f }).ToList(), CancellationToken.None);

                Assert.All(files, f => Assert.False(File.Exists(f)));
                // Three events in all: two come before the last, which is Completed and reports
                // both files deleted with progress at 1.0.
                Assert.Equal(3, events.Count);
                Assert.Equal(DuplicateFileCleanOperation.Completed, events.Last().Operation);
                Assert.Equal(2, events.Last().DeletedFiles);
                Assert.Equal(1.0, events.Last().CleanProgress);
            }
        }
    }
}
