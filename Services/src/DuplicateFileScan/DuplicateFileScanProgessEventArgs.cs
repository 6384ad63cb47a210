using System;
using System.Collections.Generic;
using Services.Models.Antispyware;

namespace Services.DuplicateFileScan
{
    /// <summary>
    /// Progress of a duplicate scan, optionally carrying one group of duplicates found.
    /// </summary>
    public class DuplicateFileScanProgessEventArgs : EventArgs
    {
        public DuplicateFileScanOperation Operation { get; set; }

        /// <summary>
        /// The folder being walked or the file being processed; empty when the walk is done.
        /// </summary>
        public string FolderOrFile { get; set; }

        /// <summary>
        /// Files left to compare once the walk is done.
        /// </summary>
        public int TotalScannedFiles { get; set; }
        public int FilesProcessed { get; set; }

        /// <summary>
        /// Fraction of the files processed, 0 to 1.
        /// </summary>
        public double ScanProgress { get; set; }

        /// <summary>
        /// One group of duplicates sharing a GroupId, or null when the event carries none.
        /// </summary>
        public List<FindDataInfo> DuplicateFiles { get; set; }
    }
}
