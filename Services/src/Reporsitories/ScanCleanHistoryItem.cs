using System;

namespace Services.Reporsitories
{
    /// <summary>
    /// One scanned or cleaned item as stored in the history: what it was, where, how large, when,
    /// and the scan it belongs to.
    /// </summary>
    public class ScanCleanHistoryItem
    {
        public ScanCleanHistoryItemType ItemType { get; set; }
        public string Name { get; set; }
        public long Size { get; set; }
        public DateTime Date { get; set; }
        public string ScanId { get; set; }
    }
}
