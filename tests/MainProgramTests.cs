/*
 * Tests that drive the main program's view models over the real services. They cover a hosts file
 * editor, tools that write the registry, the duplicate finder, the scan results totals, the
 * scan-and-repair flow and the startup optimizer. View models either come from the shared
 * container, built once with the dialog double registered as IInteractionService, or are built
 * directly over services pointed at temporary files. Tests that change the registry first read or
 * create what they touch and put it back in a finally block. Commands that start background work
 * are awaited by polling a flag through WaitFor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using FennoLin;
using FennoLin.Interfaces;
using FennoLin.ViewModels;
using FennoLin.ViewModels.DuplicateFinder;
using Microsoft.Win32;
using Services.AdvancedTools;
using Services.Definitions;
using Services.DuplicateFileScan;
using Services.JunkScan;
using Services.Models;
using Services.Utils;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The main program's view models, joined as the program's container joins them, over the
    /// real services on temporary files and Mono's registry. Only the dialogs are a test double.
    /// </summary>
    public class MainProgramTests
    {
        /// <summary>
        /// The field is static, so every view model resolved from Container shares it, and Alerts
        /// gathers the messages of all of them while the class is loaded.
        /// </summary>
        private static readonly FakeInteractionService Dialogs = new FakeInteractionService();
        private static readonly IContainer Container = Bootstrapper.Run(builder => builder.RegisterInstance(Dialogs).As<IInteractionService>());

        /// <summary>
        /// Polls the condition every 20 ms for up to 20 seconds, then asserts it once more, so a
        /// flag that never turns true fails the test instead of hanging it.
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            var deadline = DateTime.UtcNow.AddSeconds(20);
            while (!condition() && DateTime.UtcNow < deadline) Thread.Sleep(20);
            Assert.True(condition());
        }

        [Fact]
        public void HostsFileManagerLoadsTogglesAndDeletesLines()
        {
            using (var temp = new TempFolder())
            {
                var hosts = temp.File("hosts", "# comment\n127.0.0.1 localhost\n10.1.1.1 ads.example\n");
                var viewModel = new HostsFileManagerViewModel(new HostsFileToolsService(hosts));
                Assert.True(viewModel.HostsFileExists);
                Assert.Equal(3, viewModel.Lines.Count);

                viewModel.SelectedLines.Add(viewModel.Lines[1]);
                viewModel.SelectedLines.Add(viewModel.Lines[0]);
                viewModel.ToggleLinesCommand.Execute();
                Assert.Equal(new[] { " comment", "#127.0.0.1 localhost", "10.1.1.1 ads.example" }, File.ReadAllLines(hosts));

                viewModel.SelectedLines.Clear();
                Assert.False(viewModel.DeleteLinesCommand.CanExecute());
                viewModel.SelectedLines.Add(viewModel.Lines[2]);
                viewModel.DeleteLinesCommand.Execute();
                Assert.Equal(new[] { " comment", "#127.0.0.1 localhost" }, viewModel.Lines.Select(l => l.Content));

                // Lines apart from each other: only the selected ones change.
                File.WriteAllLines(hosts, new[] { "a.example", "b.example", "c.example", "d.example" });
                // A new view model rereads the rewritten file, so its Lines match the four new
                // entries.
                viewModel = new HostsFileManagerViewModel(new HostsFileToolsService(hosts));
                viewModel.SelectedLines.Add(viewModel.Lines[2]);
                viewModel.SelectedLines.Add(viewModel.Lines[0]);
                viewModel.ToggleLinesCommand.Execute();
                Assert.Equal(new[] { "#a.example", "b.example", "#c.example", "d.example" }, File.ReadAllLines(hosts));
                viewModel.SelectedLines.Clear();
                viewModel.SelectedLines.Add(viewModel.Lines[1]);
                viewModel.SelectedLines.Add(viewModel.Lines[3]);
                viewModel.DeleteLinesCommand.Execute();
                Assert.Equal(new[] { "#a.example", "#c.example" }, File.ReadAllLines(hosts));
            }
        }

        [Fact]
        public void AdditionalToolsScheduleAFileSetTheHomePageAndDeleteAService()
        {
            const string sessionManager = @"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Control\Session Manager";
            const string ieMain = @"HKEY_CURRENT_USER\Software\Microsoft\Internet Explorer\Main";
            // The current values are read first so the finally block can restore them; null means
            // the value did not exist.
            var pending = Registry.GetValue(sessionManager, "PendingFileRenameOperations", null);
            var homePage = Registry.GetValue(ieMain, "Start Page", null);
            var service = "BelvarexTest" + Guid.NewGuid().ToString("N");
            // A throwaway service key with a unique name gives DeleteServiceCommand something real
            // to remove.
            Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Services\" + service).Dispose();
            try
            {
                var viewModel = Container.Resolve<AdditionalToolsViewModel>();
                // The dialog double hands back this path as the user's choice, which enables the
                // remove command.
                Dialogs.SelectedFiles = new[] { "/tmp/locked.dll" };
                viewModel.SelectFileToRemoveOnNextBootCommand.Execute(null);
                Assert.True(viewModel.RemoveFileOnNextRebootCommand.CanExecute(null));
                viewModel.RemoveFileOnNextRebootCommand.Execute(null);
                // The scheduled path is stored in PendingFileRenameOperations with the \??\ prefix
                // in front of it.
                Assert.Contains(@"\??\/tmp/locked.dll", (string[])Registry.GetValue(sessionManager, "PendingFileRenameOperations", null));
                Assert.Null(viewModel.FileToRemoveFromBoot);
                Assert.False(viewModel.RemoveFileOnNextRebootCommand.CanExecute(null));

                viewModel.IEHomePage = "https://start.example/";
                viewModel.SetIEHomePageCommand.Execute(null);
                Assert.Equal("https://start.example/", Registry.GetValue(ieMain, "Start Page", null));

                viewModel.ServiceNameToDelete = service;
                viewModel.DeleteServiceCommand.Execute(null);
                Assert.Null(Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + service));
                Assert.Equal(new[] { "File was scheduled to be removed on the next boot", "Internet Explorer home page set" }, Dialogs.Alerts);

                // A service that is not there (a mistyped name): the user is told, and the name stays.
                viewModel.ServiceNameToDelete = service;
                viewModel.DeleteServiceCommand.Execute(null);
                Assert.Equal(service, viewModel.ServiceNameToDelete);
                Assert.Equal(3, Dialogs.Alerts.Count);
            }
            finally
            {
                // Restores the state read at the start. If the value was absent before, it is
                // deleted, with false so that no error is raised if it is already gone; otherwise
                // it is rewritten as a multi-string.
                if (pending == null) Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Session Manager", true).DeleteValue("PendingFileRenameOperations", false);
                else Registry.SetValue(sessionManager, "PendingFileRenameOperations", pending, RegistryValueKind.MultiString);
                // The home page is written back, as an empty string when there was none before.
                Registry.SetValue(ieMain, "Start Page", homePage ?? "");
            }
        }

        [Fact]
        public void DuplicateFinderScanKeepsOneOriginalPerGroupByDateAndMovesNeverEmptyAGroup()
        {
            using (var temp = new TempFolder())
            {
                // Index 0 gets the earliest date and index 1 the latest, so "oldest" must keep
                // files[0] and "newest" must keep files[1].
                var dates = new[] { new DateTime(2001, 1, 1), new DateTime(2003, 1, 1), new DateTime(2002, 1, 1) };
                // Each copy sits in its own folder (d0, d1, d2) with the same content; other.jpg
                // differs and forms no group.
                var files = dates.Select((date, i) => temp.File("d" + i + "/photo" + i + ".jpg", "same content")).ToList();
                for (var i = 0; i < files.Count; i++) File.SetLastWriteTime(files[i], dates[i]);
                temp.File("other.jpg", "other content");

                var viewModel = new DuplicateFinderViewModel(new DuplicateFileScanService());
                // The default drive list is replaced by a single root entry for the temporary
                // folder, so only that folder is selected for scanning.
                viewModel.Drives.Clear();
                viewModel.Drives.Add(new DriveDuplicateVM { DisplayName = temp.Path, IsSelected = true, IsRoot = true });
                viewModel.ApplyMinIgnore = false;

                viewModel.SelectedFileOption = "oldest";
                // The command returns before the scan has finished, so ResultReady is polled
                // before the results are read.
                viewModel.StartDuplicateScanCommand.Execute(null);
                WaitFor(() => viewModel.ResultReady);
                Assert.Equal(files[0], Assert.Single(viewModel.DuplicateFiles).FindDataInfo.FullPath);
                // From the one group of three copies, one original is kept in DuplicateFiles and
                // the other two go to DuplicateFilesToRemove.
                Assert.Equal(2, viewModel.DuplicateFilesToRemove.Count);

                viewModel.SelectedFileOption = "newest";
                viewModel.StartDuplicateScanCommand.Execute(null);
                WaitFor(() => viewModel.ResultReady);
                var original = Assert.Single(viewModel.DuplicateFiles);
                Assert.Equal(files[1], original.FindDataInfo.FullPath);

                viewModel.SelectedDuplicateFiles.Add(original);
                // Moving the group's only kept file to the removal list is refused, so the same
                // object stays as the single result.
                viewModel.MoveSelectedCommand.Execute("toRemove");
                Assert.Same(original, Assert.Single(viewModel.DuplicateFiles));

                viewModel.SelectedDuplicateFilesToRemove.Add(viewModel.DuplicateFilesToRemove[0]);
                // Moving a copy back from the removal list is allowed, giving two results and one
                // file left to remove.
                viewModel.MoveSelectedCommand.Execute("toResults");
                Assert.Equal(2, viewModel.DuplicateFiles.Count);
                Assert.Single(viewModel.DuplicateFilesToRemove);
            }
        }

        [Fact]
        public void ScanResultsAddEachFindToItsCategoryAndTheAllTimeTotalsAndCountTrackingCookies()
        {
            var results = new ScanResultsViewModel();
            // The all-time totals live in the registry and persist across runs, so the test
            // compares against values read beforehand rather than fixed numbers.
            var browserBefore = RegistryUtils.GetRegistryKeyValue<ulong>("AllTimeBrowserFileSizeFound", true);
            var cookiesBefore = RegistryUtils.GetRegistryKeyValue<int>("AllTimeTrackingCookiesCountFound", true);

            // WindowsTempFiles counts as Windows, and the cookie and the cache entry count as
            // browser (10 + 5 = 15). Junk is the sum (100 + 15 = 115), and only the cookie adds to
            // TrackingCookies.
            results.OnError(new FileFix { ErrorType = ErrorTypes.WindowsTempFiles, nFileSize = 100 });
            results.OnError(new FileFix { ErrorType = ErrorTypes.CookiesDoubleClick, nFileSize = 10 });
            results.OnError(new FileFix { ErrorType = ErrorTypes.BrowserCache, nFileSize = 5 });

            Assert.Equal(100UL, results.WindowsFilesSize);
            Assert.Equal(15UL, results.BrowserFilesSize);
            Assert.Equal(115UL, results.JunkFilesSize);
            Assert.Equal(1UL, results.TrackingCookies);
            Assert.Equal(browserBefore + 15, RegistryUtils.GetRegistryKeyValue<ulong>("AllTimeBrowserFileSizeFound", true));
            Assert.Equal(cookiesBefore + 1, RegistryUtils.GetRegistryKeyValue<int>("AllTimeTrackingCookiesCountFound", true));

            // A total past 4 GiB, as the store keeps it after large scans, loads in a new view model.
            var windowsBefore = RegistryUtils.GetRegistryKeyValue<ulong>("AllTimeWindowsFileSizeFound", true);
            // 5,000,000,000 exceeds the uint range, so a new view model reading this value back
            // must keep all 64 bits.
            RegistryUtils.IncrementAllTimeScanStatValue("AllTimeWindowsFileSizeFound", 5000000000UL);
            try
            {
                Assert.Equal(windowsBefore + 5000000000UL, new ScanResultsViewModel().AllTimeWindowsFileSizeFound);
            }
            finally
            {
                // Writes the earlier total back as a QWord so later runs start from it.
                Registry.SetValue(@"HKEY_CURRENT_USER\Software\" + Constants.FennoLinAppName, "AllTimeWindowsFileSizeFound", (long)windowsBefore, RegistryValueKind.QWord);
            }
        }

        [Fact]
        public void ScanRepairScansIntoTheResultsThenEnablesTheDetectStepThatSelectsTheErrorsTab()
        {
            using (var temp = new TempFolder())
            {
                // The files hold 5 bytes under Temp and 3 under CrashDumps; they are expected
                // below as 5 Windows bytes and 3 application bytes.
                temp.File("LocalApplicationData/Temp/setup.log", "12345");
                temp.File("LocalApplicationData/CrashDumps/app.dmp", "123");
                var scan = new JunkScanService(folder => Path.Combine(temp.Path, folder.ToString()));
                // The results view model comes from the container, while the scan service points
                // at the temporary folder.
                var viewModel = new ScanRepairViewModel(scan, Container.Resolve<ScanResultsViewModel>());
                // The error tab cannot be selected before a scan has run.
                Assert.False(viewModel.SelectMainUIErrorTab.CanExecute(null));

                viewModel.StartScanningCommand.Execute(null);
                // Scanning runs in the background, so the test waits for IsDetectTabEnabled before
                // it reads the totals.
                WaitFor(() => viewModel.IsDetectTabEnabled);

                Assert.Equal(5UL, viewModel.ScanResults.WindowsFilesSize);
                Assert.Equal(3UL, viewModel.ScanResults.ApplicationFileSize);
                Assert.True(viewModel.IsStepsTabEnabled);
                viewModel.SelectMainUIErrorTab.Execute(null);
                Assert.Equal(1, viewModel.SelectedTabIndex);
            }
        }

        [Fact]
        public void StartupOptimizerGivesTheSourceOfATabHeaderWithItsRunEntriesAndNullForAnUnknownOne()
        {
            var name = "BelvarexTest" + Guid.NewGuid().ToString("N");
            // A Run entry with a unique name is written under the current user, so the "Current
            // User" source has a known entry to find; finally deletes it.
            using (var run = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run"))
            {
                run.SetValue(name, @"C:\Tools\tray.exe /min");
            }
            try
            {
                var viewModel = Container.Resolve<StartupOptimizerViewModel>();
                var source = viewModel.SetCurrentAppStartupOptimizerViewModel("Current User");
                Assert.Equal(@"C:\Tools\tray.exe /min", source.Entries.Single(e => e.Name == name).Command);
                // "Overview" is a tab header with no source, so null comes back.
                Assert.Null(viewModel.SetCurrentAppStartupOptimizerViewModel("Overview"));
            }
            finally
            {
                using (var run = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true))
                {
                    run.DeleteValue(name);
                }
            }
        }

        /// <summary>
        /// Dialog double: the file picker returns whatever SelectedFiles holds, and each alert is
        /// recorded by its message, with the title dropped.
        /// </summary>
        private class FakeInteractionService : IInteractionService
        {
            public IEnumerable<string> SelectedFiles { get; set; }
            public List<string> Alerts { get; } = new List<string>();

            public Task<IEnumerable<string>> GetUserSelectedFilesAsync(bool multiselect)
            {
                return Task.FromResult(SelectedFiles);
            }

            public Task ShowAlertAsync(string message, string title)
            {
                Alerts.Add(message);
                // Returns a task that has already finished.
                return Task.FromResult(0);
            }
        }
    }
}
