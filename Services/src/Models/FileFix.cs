using Services.Definitions;

namespace Services.Models
{
    /// <summary>
    /// One junk file found by the scan: its path, what kind of junk it is and its size in bytes.
    /// </summary>
    public class FileFix
    {
        public ErrorTypes ErrorType { get; set; }

        public ulong nFileSize { get; set; }

        public string FileName { get; set; }
    }
}
