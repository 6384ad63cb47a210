using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Services.Definitions;
using Services.Interfaces;
using Services.Models;

namespace Services.JunkScan
{
    /// <summary>
    /// Walks, per error type, the folder where Windows keeps that junk and reports every file in it.
    /// Cookie files of a known tracker are reported under that tracker's cookie type.
    /// </summary>
    public class JunkScanService : IJunkScanService
    {
        /// <summary>
        /// Where one kind of junk lives: a special folder, a path below it and the files to take.
        /// </summary>
        private class JunkFolder
        {
            public JunkFolder(ErrorTypes errorType, Environment.SpecialFolder root, string subPath, string pattern)
            {
                ErrorType = errorType;
                Root = root;
                SubPath = subPath;
                Pattern = pattern;
            }

            public ErrorTypes ErrorType { get; }
            public Environment.SpecialFolder Root { get; }
            public string SubPath { get; }
            public string Pattern { get; }
        }

        private static readonly JunkFolder[] _junkFolders =
        {
            new JunkFolder(ErrorTypes.WindowsTempFiles, Environment.SpecialFolder.LocalApplicationData, "Temp", "*"),
            new JunkFolder(ErrorTypes.ThumbnailCache, Environment.SpecialFolder.LocalApplicationData, Path.Combine("Microsoft", "Windows", "Explorer"), "thumbcache_*.db"),
            new JunkFolder(ErrorTypes.BrowserCache, Environment.SpecialFolder.LocalApplicationData, Path.Combine("Microsoft", "Windows", "INetCache"), "*"),
            new JunkFolder(ErrorTypes.BrowserCookies, Environment.SpecialFolder.ApplicationData, Path.Combine("Microsoft", "Windows", "Cookies"), "*"),
            new JunkFolder(ErrorTypes.ApplicationCrashDumps, Environment.SpecialFolder.LocalApplicationData, "CrashDumps", "*")
        };

        /// <summary>
        /// Tracker domains as they show in a cookie file's name, the more specific first.
        /// </summary>
        private static readonly KeyValuePair<string, ErrorTypes>[] _trackerDomains =
        {
            new KeyValuePair<string, ErrorTypes>("google-analytics", ErrorTypes.CookiesGoogleAnalytics),
            new KeyValuePair<string, ErrorTypes>("doubleclick.net", ErrorTypes.CookiesDoubleClickNet),
            new KeyValuePair<string, ErrorTypes>("doubleclick", ErrorTypes.CookiesDoubleClick),
            new KeyValuePair<string, ErrorTypes>("admean", ErrorTypes.CookiesAdmean)
        };

        private readonly Func<Environment.SpecialFolder, string> _resolveFolder;

        public JunkScanService()
            : this(Environment.GetFolderPath)
        {
        }

        /// <summary>
        /// The resolver gives the path of each special folder the scan starts from.
        /// </summary>
        public JunkScanService(Func<Environment.SpecialFolder, string> resolveFolder)
        {
            _resolveFolder = resolveFolder;
        }

        public Task Scan(Action<FileFix> fileFound, CancellationToken token)
        {
            return Task.Run(() =>
            {
                foreach (var junkFolder in _junkFolders)
                {
                    var root = _resolveFolder(junkFolder.Root);
                    // An unknown special folder resolves to "", which must not become a relative path.
                    if (string.IsNullOrEmpty(root)) continue;
                    ScanFolder(junkFolder, Path.Combine(root, junkFolder.SubPath), fileFound, token);
                }
            });
        }

        private static void ScanFolder(JunkFolder junkFolder, string path, Action<FileFix> fileFound, CancellationToken token)
        {
            var pending = new Stack<DirectoryInfo>();
            pending.Push(new DirectoryInfo(path));
            while (pending.Count > 0)
            {
                if (token.IsCancellationRequested) return;
                var directory = pending.Pop();
                FileInfo[] files;
                DirectoryInfo[] subDirectories;
                try
                {
                    files = directory.GetFiles(junkFolder.Pattern);
                    subDirectories = directory.GetDirectories();
                }
                catch (UnauthorizedAccessException)
                {
                    continue;
                }
                catch (IOException)
                {
                    // Also covers a folder that does not exist.
                    continue;
                }

                foreach (var file in files)
                {
                    if (token.IsCancellationRequested) return;
                    fileFound(new FileFix
                    {
                        ErrorType = junkFolder.ErrorType == ErrorTypes.BrowserCookies ? GetCookieType(file.Name) : junkFolder.ErrorType,
                        nFileSize = (ulong)file.Length,
                        FileName = file.FullName
                    });
                }

                foreach (var subDirectory in subDirectories)
                {
                    pending.Push(subDirectory);
                }
            }
        }

        /// <summary>
        /// The tracker's cookie type when the file name holds a listed domain, else the plain cookie type.
        /// </summary>
        private static ErrorTypes GetCookieType(string fileName)
        {
            foreach (var tracker in _trackerDomains)
            {
                if (fileName.IndexOf(tracker.Key, StringComparison.OrdinalIgnoreCase) >= 0) return tracker.Value;
            }
            return ErrorTypes.BrowserCookies;
        }
    }
}
