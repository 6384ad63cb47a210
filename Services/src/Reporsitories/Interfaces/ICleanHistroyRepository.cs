/*
 * Contract for saving cleaned items one at a time or as a list, reading them back and clearing old
 * data, with a settable ScanId alongside.
 */
using Services.Reporsitories;
using System.Collections.Generic;

namespace Services.Reporsitories.Interfaces
{
    public interface ICleanHistroyRepository
    {
        int InsertCleanItems(List<ScanCleanHistoryItem> cleanItems);
        int InsertCleanItem(ScanCleanHistoryItem cleanItem);

        List<ScanCleanHistoryItem> GetCleanHistory();
        int ClearOldData();

        string ScanId { get; set; }
    }
}
