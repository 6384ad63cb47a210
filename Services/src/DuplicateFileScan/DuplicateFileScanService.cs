/*
 * Finds duplicate files in two background phases and deletes the files it is given in a third.
 * Scan first walks the folders into a list of candidate files, keyed by path. It then groups them
 * by size, and by name unless names are ignored, and splits each group by MD5. The progress event
 * carries each group of two or more as a batch. The FindDataInfo objects reported are the ones
 * later passed back to Clean, which deletes them one by one and reports its own progress. Both
 * events are raised on the worker thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Services.Interfaces.DuplicateFinder;
using Services.Models.Antispyware;

namespace Services.DuplicateFileScan
{
    /// <summary>
    /// Finds duplicates by size, then MD5 of the content and/or file name, and deletes chosen files.
    /// </summary>
    public class DuplicateFileScanService : IDuplicateFileScanService
    {
        /// <summary>
        /// The product with an int option is computed as long.
        /// </summary>
        private const long BytesPerMB = 1024 * 1024;

        public event EventHandler<DuplicateFileScanProgessEventArgs> DuplicateFileScanProgressUpdated;
        public event EventHandler<DuplicateFileCleanProgessEventArgs> DuplicateFileCleanProgressUpdated;

        public Task Scan(List<string> paths, DuplicateScanOptions options, CancellationToken token)
        {
            // The token is not handed to Task.Run: a cancelled scan must end normally.
            return Task.Run(() =>
            {
                var files = CollectFiles(paths, options, token);
                // If cancelled while walking, Scan returns before the AnalyzingSubFoldersDone
                // event.
                if (token.IsCancellationRequested)
                    return;

                RaiseScan(DuplicateFileScanOperation.AnalyzingSubFoldersDone, "", files.Count, 0, 0, null);
                FindDuplicates(files, options, token);
            });
        }

        public Task Clean(List<FindDataInfo> files, CancellationToken token)
        {
            return Task.Run(() =>
            {
                int handled = 0;
                int deleted = 0;
                foreach (var file in files)
                {
                    if (token.IsCancellationRequested)
                        break;

                    try
                    {
                        File.Delete(file.FullPath);
                        deleted++;
                    }
                    catch (IOException) { }
                    catch (UnauthorizedAccessException) { }

                    handled++;
                    RaiseClean(DuplicateFileCleanOperation.Deleting, file.FullPath, deleted, (double)handled / files.Count);
                }

                // An empty list reports progress 1, which avoids dividing by zero. After a cancel,
                // progress stays below 1.
                RaiseClean(DuplicateFileCleanOperation.Completed, "", deleted, files.Count == 0 ? 1 : (double)handled / files.Count);
            });
        }

        /// <summary>
        /// Walks every folder under the paths (unreadable ones skipped) and keeps the files within
        /// the size limits, each path once.
        /// </summary>
        private List<FindDataInfo> CollectFiles(List<string> paths, DuplicateScanOptions options, CancellationToken token)
        {
            // Keys ignore case, so overlapping roots such as a folder and its parent add each file
            // once.
            var found = new Dictionary<string, FindDataInfo>(StringComparer.OrdinalIgnoreCase);
            // The stack makes the walk depth-first; the starting paths are popped in reverse
            // order.
            var folders = new Stack<string>(paths);
            while (folders.Count > 0)
            {
                if (token.IsCancellationRequested)
                    break;

                var folder = new DirectoryInfo(folders.Pop());
                RaiseScan(DuplicateFileScanOperation.AnalyzingSubFolders, folder.FullName, found.Count, 0, 0, null);
                try
                {
                    foreach (var file in folder.GetFiles())
                    {
                        if (IsWithinLimits(file.Length, options) && !found.ContainsKey(file.FullName))
                            found.Add(file.FullName, new FindDataInfo { FullPath = file.FullName, Size = file.Length, CreationTime = file.CreationTime });
                    }

                    // Links and junctions are not followed, so a walk can't loop.
                    foreach (var sub in folder.GetDirectories().Where(d => (d.Attributes & FileAttributes.ReparsePoint) == 0))
                        folders.Push(sub.FullName);
                }
                catch (UnauthorizedAccessException) { }
                catch (IOException) { }
            }
            return found.Values.ToList();
        }

        private static bool IsWithinLimits(long size, DuplicateScanOptions options)
        {
            // With IgnoreBelowMB = 1 the bound is 1,048,576 bytes, so a file of 1,000,000 bytes is
            // dropped.
            if (options.IgnoreBelow && size < options.IgnoreBelowMB * BytesPerMB)
                return false;
            return !(options.IgnoreAbove && size > options.IgnoreAboveMB * BytesPerMB);
        }

        /// <summary>
        /// Groups candidates of equal size (and name unless ignored), splits them by content hash
        /// when asked, and reports each group of two or more with a fresh GroupId.
        /// </summary>
        private void FindDuplicates(List<FindDataInfo> files, DuplicateScanOptions options, CancellationToken token)
        {
            // With IgnoreName the name part is "", so only size decides. Otherwise a.txt and A.TXT
            // of equal size fall into one candidate group.
            var candidates = files.GroupBy(f => new
            {
                f.Size,
                Name = options.IgnoreName ? "" : Path.GetFileName(f.FullPath).ToUpperInvariant()
            });

            int processed = 0;
            int groupId = 0;
            foreach (var candidate in candidates)
            {
                var hashed = new List<KeyValuePair<string, FindDataInfo>>();
                foreach (var file in candidate)
                {
                    if (token.IsCancellationRequested)
                        return;

                    // Singletons are not hashed. Without MatchHash every hash is "", so a whole
                    // candidate group of two or more becomes one duplicate group.
                    string hash = options.MatchHash && candidate.Count() > 1 ? HashOf(file.FullPath) : "";
                    // A null hash means an unreadable file, which is left out of every group.
                    if (hash != null)
                        hashed.Add(new KeyValuePair<string, FindDataInfo>(hash, file));

                    // Every file counts toward progress, singletons included, so a full run ends
                    // at processed == files.Count.
                    processed++;
                    RaiseScan(DuplicateFileScanOperation.TakingFileHashes, file.FullPath, files.Count, processed, (double)processed / files.Count, null);
                }

                foreach (var group in hashed.GroupBy(h => h.Key).Where(g => g.Count() > 1))
                {
                    // groupId runs across all candidate groups, so ids are unique within one scan
                    // and start at 1.
                    groupId++;
                    var batch = group.Select(h => h.Value).ToList();
                    // The ids are written onto the FindDataInfo objects themselves, so they
                    // persist after the batch is handed out.
                    batch.ForEach(f => f.GroupId = groupId);
                    RaiseScan(DuplicateFileScanOperation.TakingFileHashes, batch.Last().FullPath, files.Count, processed, (double)processed / files.Count, batch);
                }
            }
        }

        /// <summary>
        /// The MD5 of the file's content, or null when it can't be read.
        /// </summary>
        private static string HashOf(string path)
        {
            try
            {
                using (var md5 = MD5.Create())
                using (var stream = File.OpenRead(path))
                {
                    // BitConverter produces hyphenated hex, and equal content gives equal strings.
                    return BitConverter.ToString(md5.ComputeHash(stream));
                }
            }
            catch (IOException) { return null; }
            catch (UnauthorizedAccessException) { return null; }
        }

        private void RaiseScan(DuplicateFileScanOperation operation, string folderOrFile, int total, int processed, double progress, List<FindDataInfo> batch)
        {
            DuplicateFileScanProgressUpdated?.Invoke(this, new DuplicateFileScanProgessEventArgs
            {
                Operation = operation,
                FolderOrFile = folderOrFile,
                TotalScannedFiles = total,
                FilesProcessed = processed,
                ScanProgress = progress,
                DuplicateFiles = batch
            });
        }

        private void RaiseClean(DuplicateFileCleanOperation operation, string file, int deleted, double progress)
        {
            DuplicateFileCleanProgressUpdated?.Invoke(this, new DuplicateFileCleanProgessEventArgs
            {
                Operation = operation,
                ProcessingFile = file,
                DeletedFiles = deleted,
                CleanProgress = progress
            });
        }
    }
}
