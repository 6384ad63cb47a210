/*
 * Exercises the advanced tools services against real files and the real registry:
 * HostsFileToolsService on files in a temporary folder, and SystemToolsService on this machine's
 * registry, including HKEY_LOCAL_MACHINE, so the tests need write access there. The registry tests
 * save each value they change and restore it in a finally block. They use GUIDs in names and
 * values so that a pass cannot come from a value that was already present.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Services.AdvancedTools;
using Xunit;

namespace Tests
{
    public class AdvancedToolsServicesTests
    {
        [Fact]
        public void ToggleAndDeleteSaveTheHostsFile()
        {
            using (var temp = new TempFolder())
            {
                // Four lines: a commented host line, an empty line and two active host lines.
                var path = temp.File("hosts", "# 10.0.0.1 a\n\n10.0.0.2 b\n10.0.0.3 c\n");
                var service = new HostsFileToolsService(path);

                // Expected result: only the leading # is dropped (the space after it stays), the
                // empty line is left alone, and an active line gains # with no space. The fourth
                // line is untouched, which fits the arguments being a start index and a count.
                var toggled = service.ToggleLines(0, 3);

                var expected = new[] { " 10.0.0.1 a", "", "#10.0.0.2 b", "10.0.0.3 c" };
                Assert.Equal(expected, toggled);
                // The toggled lines are saved to the file, not only returned.
                Assert.Equal(expected, File.ReadAllLines(path));

                // Removes the two lines at indexes 1 and 2, the empty one and the newly commented
                // one.
                Assert.Equal(new[] { " 10.0.0.1 a", "10.0.0.3 c" }, service.DeleteLines(1, 2));
                Assert.Equal(new[] { " 10.0.0.1 a", "10.0.0.3 c" }, File.ReadAllLines(path));
            }
        }

        [Fact]
        public void AMissingHostsFileIsReportedWithNoLines()
        {
            using (var temp = new TempFolder())
            {
                // No file is created at this path.
                var service = new HostsFileToolsService(Path.Combine(temp.Path, "hosts"));

                Assert.False(service.HostsFileExists());
                Assert.Empty(service.GetLines());
            }
        }

        [Fact]
        public void FilesScheduledForRemovalAreAddedToThePendingOperations()
        {
            // Keys are opened per call: under Mono, closing one handle breaks others on the same key.
            const string keyName = @"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Control\Session Manager";
            const string valueName = "PendingFileRenameOperations";
            // The current value, or null when there is none, is kept to be restored in finally.
            var previous = Registry.GetValue(keyName, valueName, null) as string[];
            // A made-up existing pair (a source path and an empty target) is appended first, so
            // the test can check that new entries follow existing ones instead of replacing them.
            var earlier = new[] { @"\??\C:\earlier-" + Guid.NewGuid(), "" };
            Registry.SetValue(keyName, valueName, (previous ?? new string[0]).Concat(earlier).ToArray(), RegistryValueKind.MultiString);
            try
            {
                using (var temp = new TempFolder())
                {
                    var first = temp.File("a.txt");
                    var second = temp.File("b.txt");
                    var service = new SystemToolsService();

                    service.RemoveFileOnNextBoot(first);
                    service.RemoveFileOnNextBoot(second);

                    // Only the last six strings are checked: the earlier pair, then one pair per
                    // file in call order, each being the path with the \??\ prefix followed by an
                    // empty target.
                    var pending = (string[])Registry.GetValue(keyName, valueName, null);
                    // Mono's file registry reads a REG_MULTI_SZ's empty strings back as null once reloaded; Windows never does.
                    Assert.Equal(earlier.Concat(new[] { @"\??\" + first, "", @"\??\" + second, "" }), pending.Skip(pending.Length - 6).Select(line => line ?? ""));
                }
            }
            finally
            {
                // When there was no value before the test, the value is deleted rather than left
                // holding the test's entries.
                if (previous == null)
                {
                    using (var key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Session Manager", true))
                    {
                        key.DeleteValue(valueName);
                    }
                }
                else
                {
                    Registry.SetValue(keyName, valueName, previous, RegistryValueKind.MultiString);
                }
            }
        }

        [Fact]
        public void TheIEHomePageIsWrittenAndReadBack()
        {
            var service = new SystemToolsService();
            var previous = service.GetIEHomePage();
            // A unique page, so the read-back cannot match a page that was already set.
            var page = "http://home-" + Guid.NewGuid() + ".test/";
            try
            {
                service.SetIEHomePage(page);

                Assert.Equal(page, service.GetIEHomePage());
            }
            finally
            {
                if (previous == null)
                {
                    using (var key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Internet Explorer\Main", true))
                    {
                        key.DeleteValue("Start Page");
                    }
                }
                else
                {
                    service.SetIEHomePage(previous);
                }
            }
        }

        [Fact]
        public void DeleteServiceRemovesTheServiceKeyWithItsSubkeys()
        {
            var keyName = @"SYSTEM\CurrentControlSet\Services\test-" + Guid.NewGuid().ToString("N");
            // Creates a throwaway service key that has a subkey, so DeleteService must remove a
            // key that is not empty.
            Registry.LocalMachine.CreateSubKey(keyName + @"\Parameters").Dispose();

            // The service is named by the last path segment, the GUID-based key name.
            new SystemToolsService().DeleteService(keyName.Substring(keyName.LastIndexOf('\\') + 1));

            using (var key = Registry.LocalMachine.OpenSubKey(keyName))
            {
                // A null key means the whole tree, subkey included, is gone.
                Assert.Null(key);
            }
        }
    }
}
