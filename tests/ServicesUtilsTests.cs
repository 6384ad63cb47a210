/*
 * Tests for the Services helpers: RegistryRepairUtils and FileErrorRepairUtils removing registry
 * entries and files, and the all-time counters and settings kept by RegistryUtils. They also cover
 * the registration check in SubscriptionUtils and the Logger's level filter. Registry tests use a
 * unique GUID-based name and remove it in a finally block, so repeated runs start clean.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Services.Definitions;
using Services.Infrastructure;
using Services.Models;
using Services.Reporsitories;
using Services.Utils;
using Xunit;

namespace Tests
{
    public class ServicesUtilsTests
    {
        /// <summary>
        /// Key from which DeleteProgramValue removes the values the RegistryUtils tests create.
        /// </summary>
        private const string ProgramKey = @"Software\Belvarex";

        [Fact]
        public void RegistryRepairDeletesOneValueThenTheWholeKeyTree()
        {
            // A unique key name under the current user keeps runs from colliding and lets the
            // finally block remove exactly what this test made.
            var path = @"Software\BelvarexTests-" + Guid.NewGuid().ToString("N");
            try
            {
                using (var key = Registry.CurrentUser.CreateSubKey(path))
                using (var sub = key.CreateSubKey("Sub"))
                {
                    key.SetValue("gone", "a");
                    key.SetValue("kept", "b");
                    sub.SetValue("deep", 1);
                }
                var repair = new RegistryRepairUtils(new Logger());

                // Paths are given with the hive spelled out; deleting "gone" must leave "kept"
                // beside it.
                repair.DeleteRegistryValue(@"HKEY_CURRENT_USER\" + path, "gone");
                using (var key = Registry.CurrentUser.OpenSubKey(path))
                {
                    Assert.Null(key.GetValue("gone"));
                    Assert.Equal("b", key.GetValue("kept"));
                }

                // The key holds a subkey with a value of its own, so its removal shows the whole
                // tree goes. A bare hive name is refused with ArgumentException.
                repair.DeleteRegistryKey(@"HKEY_CURRENT_USER\" + path);
                Assert.Null(Registry.CurrentUser.OpenSubKey(path));
                Assert.Throws<ArgumentException>(() => repair.DeleteRegistryKey("HKEY_CURRENT_USER"));
            }
            finally
            {
                // Passing false keeps this quiet when the repair has already removed the key,
                // which is the normal case.
                Registry.CurrentUser.DeleteSubKeyTree(path, false);
            }
        }

        [Fact]
        public void DeletedFileIsRecordedInTheCleanHistoryAndAMissingOneIsSkipped()
        {
            using (var temp = new TempFolder())
            {
                var file = temp.File("leftover.dat", "12345");
                var history = new CleanHistroyRepository(Path.Combine(temp.Path, "history.db")) { ScanId = "scan" };
                var utils = new FileErrorRepairUtils(new Logger(), null, history);
                var item = new FileErrorItem { FileName = file };

                utils.genericDeleteFile(item, false, ShredType.Normal);
                // The second call with false meets a missing file and is skipped: it does not
                // throw, and the history keeps a single row. With true, the same missing file
                // throws FileNotFoundException.
                utils.genericDeleteFile(item, false, ShredType.Normal);

                Assert.False(File.Exists(file));
                var cleaned = Assert.Single(history.GetCleanHistory());
                Assert.Equal(ScanCleanHistoryItemType.File, cleaned.ItemType);
                Assert.Equal(file, cleaned.Name);
                Assert.Equal(5, cleaned.Size);
                Assert.Throws<FileNotFoundException>(() => utils.genericDeleteFile(item, true, ShredType.Normal));
            }
        }

        [Fact]
        public void AllTimeFigureAddsUpAcrossIncrements()
        {
            var name = "Test" + Guid.NewGuid().ToString("N");
            try
            {
                // Increments add up, 5 + 7 = 12, and the total reads back the same as uint and as
                // int.
                RegistryUtils.IncrementAllTimeScanStatValue(name, 5);
                RegistryUtils.IncrementAllTimeScanStatValue(name, 7);

                Assert.Equal(12u, RegistryUtils.GetRegistryKeyValue<uint>(name, true));
                Assert.Equal(12, RegistryUtils.GetRegistryKeyValue<int>(name, true));
            }
            finally
            {
                DeleteProgramValue(name);
            }
        }

        [Fact]
        public void SettingGivesItsDefaultUntilWrittenThenTheWrittenValue()
        {
            var name = "Test" + Guid.NewGuid().ToString("N");
            try
            {
                Assert.True(RegistryUtils.GetRegistrySettingValue(name, true, true));
                // Reading with a default does not store it, so the unwritten name still reads 0
                // through GetRegistryKeyValue.
                Assert.Equal(0, RegistryUtils.GetRegistryKeyValue<int>(name, true));

                RegistryUtils.SetRegistrySettingValue(name, false);
                // Once written, the stored value wins over the default passed in: false against a
                // default of true, then true against a default of false.
                Assert.False(RegistryUtils.GetRegistrySettingValue(name, true, true));
                RegistryUtils.SetRegistrySettingValue(name, true);
                Assert.True(RegistryUtils.GetRegistrySettingValue(name, false, false));
            }
            finally
            {
                DeleteProgramValue(name);
            }
        }

        [Fact]
        public void LicenceCheckIsNotActiveWithoutOrWithAKey()
        {
            var subscription = new SubscriptionUtils();

            // An empty key must not give Active, and the sample key passed with true comes back
            // Invalid.
            Assert.NotEqual(RegistrationResponseTypes.Active, subscription.getRegistrationStatus(string.Empty, false));
            Assert.Equal(RegistrationResponseTypes.Invalid, subscription.getRegistrationStatus("ABCD-1234-EFGH", true));
        }

        [Fact]
        public void LoggerWritesOnlyAtOrAboveItsLevelWhileEnabled()
        {
            using (var temp = new TempFolder())
            {
                var file = temp.File("app.log", "old line");
                var logger = new Logger();
                // Level Warn drops Info, and the earlier "old line" must be gone afterwards, so
                // this setup starts the log file anew.
                logger.ConfigLogger(file, (int)LogLevel.Warn, true, true);

                logger.Info("dropped info");
                logger.Warn("kept warn");
                // "{0}" is filled with 42, and the exception's type and message are written too.
                logger.Error("kept error {0}", new InvalidOperationException("boom"), 42);
                // With reporting turned off, even Fatal, which ranks above Warn, is dropped.
                logger.IsLogReportsEnabled = false;
                logger.Fatal("dropped fatal");

                var text = File.ReadAllText(file);
                Assert.DoesNotContain("old line", text);
                Assert.DoesNotContain("dropped", text);
                Assert.Contains("[WARN] kept warn", text);
                Assert.Contains("[ERROR] kept error 42", text);
                Assert.Contains("InvalidOperationException: boom", text);
            }
        }

        private static void DeleteProgramValue(string name)
        {
            using (var key = Registry.CurrentUser.OpenSubKey(ProgramKey, true))
            {
                // The ?. skips a missing program key and false skips a missing value, so cleanup
                // does not throw when either is absent.
                key?.DeleteValue(name, false);
            }
        }
    }
}
