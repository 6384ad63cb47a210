/*
 * Contract for recording scans. It covers adding a history entry, updating the scanned-object
 * count, marking the current scan complete, storing grouped and per-item results, and clearing old
 * data, all under a settable ScanId.
 */
using Services.Reporsitories;
using System;
using System.Collections.Generic;


namespace Services.Reporsitories.Interfaces
{
    public interface IScanHistoryRepository
    {
        string ScanId { get; set; }
        int AddScanHistoryItem();
        int CurrentScanSetComplete();
        /// <summary>
        /// The count is unsigned, so a negative number of objects cannot be passed.
        /// </summary>
        int UpdateCurrentScannedObjects(uint objectCount);
        int InsertScanHistoryGroupItem(string type, uint scannedObjects, TimeSpan scanTime, string settings);
        int InsertScanHistoryItems(List<ScanCleanHistoryItem> scanHistoryItems);



        int ClearOldData();
    }
}
