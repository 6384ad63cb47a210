/*
 * Tests for CleanHistroyRepository, which keeps cleaned items in a database file. Items are
 * written under the store's ScanId and read back, either through a second store opened on the same
 * path or after ClearOldData.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Services.Reporsitories;
using Xunit;

namespace Tests
{
    public class CleanHistoryTests
    {
        [Fact]
        public void ItemsInsertedUnderAScanAreReadBackFromANewStoreOnTheSameFile()
        {
            using (var temp = new TempFolder())
            {
                var databasePath = Path.Combine(temp.Path, "history.db");
                // ScanId is set before inserting because each inserted item is tagged with it. The
                // second store below sets no ScanId, yet reads "scan-1" back from the file.
                var store = new CleanHistroyRepository(databasePath) { ScanId = "scan-1" };
                Assert.Equal(2, store.InsertCleanItems(new List<ScanCleanHistoryItem>
                {
                    new ScanCleanHistoryItem { ItemType = ScanCleanHistoryItemType.File, Name = @"C:\junk.tmp", Size = 42, Date = DateTime.UtcNow },
                    new ScanCleanHistoryItem { ItemType = ScanCleanHistoryItemType.Registry, Name = @"HKEY_CURRENT_USER\Software\Old", Size = 0, Date = DateTime.UtcNow }
                }));

                var history = new CleanHistroyRepository(databasePath).GetCleanHistory();

                Assert.Equal(2, history.Count);
                Assert.All(history, item => Assert.Equal("scan-1", item.ScanId));
                // Index 0 holds the file and index 1 the registry entry, the order they were
                // inserted in.
                Assert.Equal(ScanCleanHistoryItemType.Registry, history[1].ItemType);
                Assert.Equal(42, history[0].Size);
            }
        }

        [Fact]
        public void ClearOldDataKeepsOnlyTheCurrentScan()
        {
            using (var temp = new TempFolder())
            {
                var store = new CleanHistroyRepository(Path.Combine(temp.Path, "history.db")) { ScanId = "old" };
                store.InsertCleanItem(new ScanCleanHistoryItem { Name = "a", Date = DateTime.UtcNow });
                store.ScanId = "new";
                store.InsertCleanItem(new ScanCleanHistoryItem { Name = "b", Date = DateTime.UtcNow });

                // ClearOldData returns 1, the one row tagged "old", and the row tagged "new" is
                // left as the only history.
                Assert.Equal(1, store.ClearOldData());
                Assert.Equal("b", Assert.Single(store.GetCleanHistory()).Name);
            }
        }
    }
}
