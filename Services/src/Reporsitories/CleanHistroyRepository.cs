/*
 * Keeps a history of scanned and cleaned items in one SQLite table, which the constructor creates
 * if it is absent. Each call opens and closes its own connection, either through Execute or in
 * GetCleanHistory, so no connection is held between calls. InsertCleanItems stamps every item with
 * the current ScanId property before storing it, and ClearOldData deletes by that same property.
 * Items therefore count as the current scan only while ScanId still holds the value they were
 * stamped with.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using Services.Definitions;
using Services.Reporsitories.Interfaces;

namespace Services.Reporsitories
{
    /// <summary>
    /// Clean history kept in a SQLite file, by default under the user's application data folder.
    /// Every inserted item is stored under the current ScanId.
    /// </summary>
    public class CleanHistroyRepository : ICleanHistroyRepository
    {
        private readonly string _connectionString;

        public CleanHistroyRepository()
            : this(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Constants.FennoLinAppName, "history.db"))
        {
        }

        public CleanHistroyRepository(string databasePath)
        {
            // Creates the database file's folder if needed, because SQLite creates a missing file
            // on first open but not a missing folder.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(databasePath)));
            _connectionString = "Data Source=" + databasePath;
            Execute("CREATE TABLE IF NOT EXISTS CleanHistory (ItemType INTEGER, Name TEXT, Size INTEGER, Date TEXT, ScanId TEXT)", null);
        }

        public string ScanId { get; set; }

        public int InsertCleanItems(List<ScanCleanHistoryItem> cleanItems)
        {
            int inserted = 0;
            foreach (var item in cleanItems)
            {
                // Overwrites any ScanId the caller set, so the caller's item object is changed as
                // well.
                item.ScanId = ScanId;
                // Each item is a separate INSERT on its own connection with no shared transaction,
                // so items stored before a failing one stay stored; the sum of rows affected is
                // the count returned.
                inserted += Execute("INSERT INTO CleanHistory (ItemType, Name, Size, Date, ScanId) VALUES (@ItemType, @Name, @Size, @Date, @ScanId)", command =>
                {
                    command.Parameters.AddWithValue("@ItemType", (int)item.ItemType);
                    command.Parameters.AddWithValue("@Name", item.Name);
                    command.Parameters.AddWithValue("@Size", item.Size);
                    // The round-trip format keeps the DateTimeKind, and GetCleanHistory parses it
                    // back with RoundtripKind to the same Kind.
                    command.Parameters.AddWithValue("@Date", item.Date.ToString("o"));
                    command.Parameters.AddWithValue("@ScanId", item.ScanId);
                });
            }
            return inserted;
        }

        public int InsertCleanItem(ScanCleanHistoryItem cleanItem)
        {
            // Goes through the list method, so this item also gets the current ScanId.
            return InsertCleanItems(new List<ScanCleanHistoryItem> { cleanItem });
        }

        public List<ScanCleanHistoryItem> GetCleanHistory()
        {
            var items = new List<ScanCleanHistoryItem>();
            using (var connection = new SQLiteConnection(_connectionString))
            using (var command = new SQLiteCommand("SELECT ItemType, Name, Size, Date, ScanId FROM CleanHistory ORDER BY rowid", connection))
            {
                connection.Open();
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Name and ScanId can be NULL when a null was inserted, so they are
                        // checked; InsertCleanItems always writes ItemType, Size and Date, so
                        // those are read without a check.
                        items.Add(new ScanCleanHistoryItem
                        {
                            ItemType = (ScanCleanHistoryItemType)reader.GetInt32(0),
                            Name = reader.IsDBNull(1) ? null : reader.GetString(1),
                            Size = reader.GetInt64(2),
                            Date = DateTime.Parse(reader.GetString(3), null, System.Globalization.DateTimeStyles.RoundtripKind),
                            ScanId = reader.IsDBNull(4) ? null : reader.GetString(4)
                        });
                    }
                }
            }
            return items;
        }

        /// <summary>
        /// Removes the items of every scan but the current one.
        /// </summary>
        public int ClearOldData()
        {
            // IS NOT compares NULL as a value, unlike <>. With a ScanId of "a", rows whose ScanId
            // is NULL are deleted too; with a null ScanId, only rows that have a ScanId are
            // deleted. The number of rows removed is returned.
            return Execute("DELETE FROM CleanHistory WHERE ScanId IS NOT @ScanId", command => command.Parameters.AddWithValue("@ScanId", ScanId));
        }

        private int Execute(string sql, Action<SQLiteCommand> addParameters)
        {
            using (var connection = new SQLiteConnection(_connectionString))
            using (var command = new SQLiteCommand(sql, connection))
            {
                // Parameters are added before the connection opens; a null callback runs the SQL
                // with no parameters, as the constructor's CREATE TABLE does.
                addParameters?.Invoke(command);
                connection.Open();
                return command.ExecuteNonQuery();
            }
        }
    }
}
