using System.IO;
using System.Linq;
using Microsoft.Win32;
using Services.Interfaces.AdvancedTools;

namespace Services.AdvancedTools
{
    /// <summary>
    /// System tools working on the registry of the machine and of the current user.
    /// </summary>
    public class SystemToolsService : ISystemToolsService
    {
        private const string IEMainKey = @"HKEY_CURRENT_USER\Software\Microsoft\Internet Explorer\Main";
        private const string StartPageName = "Start Page";
        private const string SessionManagerKey = @"SYSTEM\CurrentControlSet\Control\Session Manager";
        private const string PendingFileRenameOperationsName = "PendingFileRenameOperations";
        private const string ServicesKey = @"SYSTEM\CurrentControlSet\Services\";

        public string GetIEHomePage()
        {
            return Registry.GetValue(IEMainKey, StartPageName, null) as string;
        }

        /// <summary>
        /// Writes the start page, creating the key; a null page is written as an empty one.
        /// </summary>
        public void SetIEHomePage(string page)
        {
            Registry.SetValue(IEMainKey, StartPageName, page ?? string.Empty);
        }

        /// <summary>
        /// Appends the pair Windows reads at boot to delete a file (its \??\ path, then an empty
        /// target) to the operations already pending.
        /// </summary>
        public void RemoveFileOnNextBoot(string path)
        {
            using (var key = Registry.LocalMachine.CreateSubKey(SessionManagerKey))
            {
                var pending = key.GetValue(PendingFileRenameOperationsName) as string[] ?? new string[0];
                var operations = pending.Concat(new[] { @"\??\" + Path.GetFullPath(path), string.Empty }).ToArray();
                key.SetValue(PendingFileRenameOperationsName, operations, RegistryValueKind.MultiString);
            }
        }

        public void DeleteService(string name)
        {
            Registry.LocalMachine.DeleteSubKeyTree(ServicesKey + name);
        }
    }
}
