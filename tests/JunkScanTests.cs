/*
 * Tests for JunkScanService that point every special folder at a folder of the same name under a
 * temporary root. They plant files where each category looks and check the FileFix items the scan
 * reports. They also check that ErrorTypeToScanResultFileSizeCategoryMapping gives each ErrorTypes
 * value an ErrorTypeCategory, and that a cancelled token stops all reporting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Services.Definitions;
using Services.JunkScan;
using Services.Models;
using Xunit;

namespace Tests
{
    public class JunkScanTests
    {
        /// <summary>
        /// Scans with each special folder mapped to a folder of its own name under the root.
        /// </summary>
        private static List<FileFix> Scan(string root, CancellationToken token)
        {
            var found = new List<FileFix>();
            // Each item arrives through found.Add, and Wait blocks until the scan task ends, so
            // found is complete when it is returned.
            new JunkScanService(folder => Path.Combine(root, folder.ToString())).Scan(found.Add, token).Wait();
            return found;
        }

        /// <summary>
        /// Builds a path relative to the temporary root for temp.File; for example,
        /// Local("CrashDumps", "x") yields LocalApplicationData/CrashDumps/x with the platform's
        /// separator.
        /// </summary>
        private static string Local(params string[] segments)
        {
            return Path.Combine("LocalApplicationData", Path.Combine(segments));
        }

        private static string Cookies(string fileName)
        {
            return Path.Combine("ApplicationData", "Microsoft", "Windows", "Cookies", fileName);
        }

        [Fact]
        public void AFileInEachCategorysFolderIsReportedWithItsErrorTypeAndSize()
        {
            using (var temp = new TempFolder())
            {
                // Contents of 1 to 4 characters give each file its own size, so a size reported
                // for the wrong file would not match.
                var expected = new[]
                {
                    Tuple.Create(temp.File(Local("Temp", "sub", "a.tmp"), "a"), ErrorTypes.WindowsTempFiles, ErrorTypeCategory.Windows),
                    Tuple.Create(temp.File(Local("Microsoft", "Windows", "Explorer", "thumbcache_96.db"), "bb"), ErrorTypes.ThumbnailCache, ErrorTypeCategory.WindowsExplorer),
                    Tuple.Create(temp.File(Local("Microsoft", "Windows", "INetCache", "IE", "page.htm"), "ccc"), ErrorTypes.BrowserCache, ErrorTypeCategory.Browser),
                    Tuple.Create(temp.File(Local("CrashDumps", "app.exe.1.dmp"), "dddd"), ErrorTypes.ApplicationCrashDumps, ErrorTypeCategory.Application)
                };
                // These two are decoys: a cache file of another name beside thumbcache, and a
                // folder no category scans. The count check below shows that neither is reported.
                temp.File(Local("Microsoft", "Windows", "Explorer", "iconcache_16.db"));
                temp.File(Local("Elsewhere", "kept.txt"));

                var found = Scan(temp.Path, CancellationToken.None);

                Assert.Equal(expected.Length, found.Count);
                foreach (var item in expected)
                {
                    var fix = Assert.Single(found, f => f.FileName == item.Item1);
                    Assert.Equal(item.Item2, fix.ErrorType);
                    Assert.Equal((ulong)new FileInfo(item.Item1).Length, fix.nFileSize);
                    ErrorTypeCategory category;
                    Assert.True(ErrorTypeToScanResultFileSizeCategoryMapping.TryGetCategory(fix.ErrorType, out category));
                    Assert.Equal(item.Item3, category);
                }
            }
        }

        [Fact]
        public void CookieFilesAreReportedByTheirTrackersDomain()
        {
            using (var temp = new TempFolder())
            {
                // Two files are named for tracker domains and one for an ordinary domain; the
                // ordinary one is expected as the generic BrowserCookies.
                temp.File(Cookies("user@google-analytics.com[1].txt"));
                temp.File(Cookies("user@ad.doubleclick.net[2].txt"));
                temp.File(Cookies("user@example.org[1].txt"));

                var types = Scan(temp.Path, CancellationToken.None).ToDictionary(f => Path.GetFileName(f.FileName), f => f.ErrorType);

                Assert.Equal(ErrorTypes.CookiesGoogleAnalytics, types["user@google-analytics.com[1].txt"]);
                Assert.Equal(ErrorTypes.CookiesDoubleClickNet, types["user@ad.doubleclick.net[2].txt"]);
                Assert.Equal(ErrorTypes.BrowserCookies, types["user@example.org[1].txt"]);
            }
        }

        [Fact]
        public void EveryErrorTypeHasACategoryAndCookieTypesAreBrowser()
        {
            // Every ErrorTypes value is walked, so any value without a category fails here with
            // its name as the message.
            foreach (ErrorTypes errorType in Enum.GetValues(typeof(ErrorTypes)))
            {
                ErrorTypeCategory category;
                Assert.True(ErrorTypeToScanResultFileSizeCategoryMapping.TryGetCategory(errorType, out category), errorType.ToString());
                if (errorType.ToString().StartsWith("Cookies")) Assert.Equal(ErrorTypeCategory.Browser, category);
            }
        }

        [Fact]
        public void ACancelledScanReportsNothing()
        {
            using (var temp = new TempFolder())
            {
                temp.File(Local("Temp", "a.tmp"));

                // The token is cancelled before the scan starts, so even the planted temp file
                // must not be reported.
                Assert.Empty(Scan(temp.Path, new CancellationToken(true)));
            }
        }
    }
}
