using System;

namespace Services.Models.Antispyware
{
    /// <summary>
    /// A file found by the duplicate scan; files of one group of duplicates share the GroupId.
    /// </summary>
    public class FindDataInfo
    {
        public int GroupId { get; set; }
        public string FullPath { get; set; }
        public long Size { get; set; }
        public DateTime CreationTime { get; set; }
    }
}
