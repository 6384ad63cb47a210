namespace Services.DuplicateFileScan
{
    /// <summary>
    /// What a duplicate scan leaves out (sizes in MB of 1024 * 1024 bytes) and how files are matched.
    /// </summary>
    public class DuplicateScanOptions
    {
        public bool IgnoreAbove { get; set; }
        public bool IgnoreBelow { get; set; }
        public int IgnoreAboveMB { get; set; }
        public int IgnoreBelowMB { get; set; }
        public bool MatchHash { get; set; }
        public bool MatchSize { get; set; }

        /// <summary>
        /// When false, duplicates must also share their file name (case-insensitive).
        /// </summary>
        public bool IgnoreName { get; set; }
    }
}
