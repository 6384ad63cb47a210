using System;
using System.Collections.Generic;
using Microsoft.Win32;
using Services.Interfaces;

namespace Services.Utils
{
    /// <summary>
    /// Deletes registry values and keys given as full paths with their hive, such as
    /// HKEY_CURRENT_USER\Software\Some App (HKCU and HKLM also work).
    /// </summary>
    public class RegistryRepairUtils
    {
        private static readonly Dictionary<string, RegistryKey> Hives = new Dictionary<string, RegistryKey>(StringComparer.OrdinalIgnoreCase)
        {
            { "HKEY_CURRENT_USER", Registry.CurrentUser },
            { "HKCU", Registry.CurrentUser },
            { "HKEY_LOCAL_MACHINE", Registry.LocalMachine },
            { "HKLM", Registry.LocalMachine }
        };

        private readonly ILog _logger;

        public RegistryRepairUtils(ILog logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Deletes the value name under key; a missing key or value is nothing to delete.
        /// </summary>
        public void DeleteRegistryValue(string key, string name)
        {
            string subKeyPath;
            var hive = SplitHive(key, out subKeyPath);
            using (var subKey = hive.OpenSubKey(subKeyPath, true))
            {
                if (subKey != null)
                {
                    subKey.DeleteValue(name, false);
                }
            }
            _logger.Info("[RegistryRepairUtils] Deleted value " + name + " of " + key);
        }

        /// <summary>
        /// Deletes key with all its subkeys and values; a missing key is nothing to delete.
        /// </summary>
        public void DeleteRegistryKey(string key)
        {
            string subKeyPath;
            SplitHive(key, out subKeyPath).DeleteSubKeyTree(subKeyPath, false);
            _logger.Info("[RegistryRepairUtils] Deleted key " + key);
        }

        /// <summary>
        /// The hive named before the first backslash, and the path after it, which must not be
        /// empty (a whole hive is never deleted).
        /// </summary>
        private static RegistryKey SplitHive(string key, out string subKeyPath)
        {
            var separator = key.IndexOf('\\');
            RegistryKey hive;
            subKeyPath = separator < 0 ? string.Empty : key.Substring(separator + 1).Trim('\\');
            if (subKeyPath.Length == 0 || !Hives.TryGetValue(key.Substring(0, separator), out hive))
            {
                throw new ArgumentException("Not a full registry key path: " + key, "key");
            }
            return hive;
        }
    }
}
