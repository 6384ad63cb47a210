namespace Services.DuplicateFileScan
{
    /// <summary>
    /// The stage of a duplicate clean a progress event reports.
    /// </summary>
    public enum DuplicateFileCleanOperation
    {
        Deleting,
        Completed
    }
}
