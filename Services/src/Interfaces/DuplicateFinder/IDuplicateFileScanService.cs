using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Services.DuplicateFileScan;
using Services.Models.Antispyware;

namespace Services.Interfaces.DuplicateFinder
{
    /// <summary>
    /// Finds duplicate files under a set of folders and deletes the ones chosen. Both operations
    /// run in the background and report through the two events, raised on the background thread.
    /// </summary>
    public interface IDuplicateFileScanService
    {
        event EventHandler<DuplicateFileScanProgessEventArgs> DuplicateFileScanProgressUpdated;
        event EventHandler<DuplicateFileCleanProgessEventArgs> DuplicateFileCleanProgressUpdated;

        /// <summary>
        /// Walks the paths and reports each group of duplicates as a batch of a progress event.
        /// Returns early, without throwing, once the token is cancelled.
        /// </summary>
        Task Scan(List<string> paths, DuplicateScanOptions options, CancellationToken token);

        /// <summary>
        /// Deletes the files one by one and always ends with a Completed event.
        /// </summary>
        Task Clean(List<FindDataInfo> files, CancellationToken token);
    }
}
