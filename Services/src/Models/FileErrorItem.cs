namespace Services.Models
{
    /// <summary>
    /// One file an uninstalled program left behind, as listed in the leftovers file's JSON.
    /// </summary>
    public class FileErrorItem
    {
        public string FileName { get; set; }
    }
}
