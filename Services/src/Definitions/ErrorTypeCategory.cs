namespace Services.Definitions
{
    /// <summary>
    /// The scan results' size totals a found file is added to.
    /// </summary>
    public enum ErrorTypeCategory
    {
        Windows,
        WindowsExplorer,
        Browser,
        Application
    }
}
