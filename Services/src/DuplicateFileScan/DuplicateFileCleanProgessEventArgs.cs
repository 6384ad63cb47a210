using System;

namespace Services.DuplicateFileScan
{
    /// <summary>
    /// Progress of deleting duplicate files.
    /// </summary>
    public class DuplicateFileCleanProgessEventArgs : EventArgs
    {
        public DuplicateFileCleanOperation Operation { get; set; }
        public string ProcessingFile { get; set; }
        public int DeletedFiles { get; set; }

        /// <summary>
        /// Fraction of the files handled, 0 to 1.
        /// </summary>
        public double CleanProgress { get; set; }
    }
}
