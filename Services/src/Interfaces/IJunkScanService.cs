using System;
using System.Threading;
using System.Threading.Tasks;
using Services.Models;

namespace Services.Interfaces
{
    /// <summary>
    /// Finds junk files in the folders where Windows, browsers and applications leave them.
    /// </summary>
    public interface IJunkScanService
    {
        /// <summary>
        /// Runs in the background and calls fileFound for each junk file. On cancel it stops early
        /// and the task still completes normally.
        /// </summary>
        Task Scan(Action<FileFix> fileFound, CancellationToken token);
    }
}
