namespace Services.DuplicateFileScan
{
    /// <summary>
    /// The stage of a duplicate scan a progress event reports.
    /// </summary>
    public enum DuplicateFileScanOperation
    {
        AnalyzingSubFolders,
        AnalyzingSubFoldersDone,
        TakingFileHashes
    }
}
