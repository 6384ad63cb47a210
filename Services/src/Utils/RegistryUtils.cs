using System;
using System.Collections.Generic;
using Microsoft.Win32;
using Services.Definitions;

namespace Services.Utils
{
    /// <summary>
    /// Reads and writes the program's own values under HKEY_CURRENT_USER\Software\ + the app name:
    /// all-time scan figures, settings and the install path.
    /// </summary>
    public static class RegistryUtils
    {
        private static readonly string ProgramKeyPath = @"Software\" + Constants.FennoLinAppName;
        private static readonly object IncrementLock = new object();

        /// <summary>
        /// The value converted to T. A missing value gives default(T) when defaultIfMissing is
        /// true, and throws KeyNotFoundException when it is false.
        /// </summary>
        public static T GetRegistryKeyValue<T>(string name, bool defaultIfMissing)
        {
            var value = ReadValue(name, defaultIfMissing);
            return value == null ? default(T) : (T)Convert.ChangeType(value, typeof(T));
        }

        /// <summary>
        /// Adds value to an all-time figure, kept as a QWORD (read-modify-write under a lock).
        /// </summary>
        public static void IncrementAllTimeScanStatValue(string name, ulong value)
        {
            lock (IncrementLock)
            {
                using (var key = Registry.CurrentUser.CreateSubKey(ProgramKeyPath))
                {
                    var current = Convert.ToInt64(key.GetValue(name, 0L));
                    key.SetValue(name, current + (long)value, RegistryValueKind.QWord);
                }
            }
        }

        /// <summary>
        /// The InstallPath value under the program's key, else the running program's folder.
        /// </summary>
        public static string GetFennoLinInstallPath()
        {
            var path = GetRegistryKeyValue<string>("InstallPath", true);
            return string.IsNullOrEmpty(path) ? AppDomain.CurrentDomain.BaseDirectory : path;
        }

        /// <summary>
        /// A setting stored by SetRegistrySettingValue. A missing one gives defaultValue when
        /// defaultIfMissing is true, and throws KeyNotFoundException when it is false.
        /// </summary>
        public static bool GetRegistrySettingValue(string name, bool defaultValue, bool defaultIfMissing)
        {
            var value = ReadValue(name, defaultIfMissing);
            return value == null ? defaultValue : Convert.ToBoolean(value);
        }

        /// <summary>
        /// Stores a setting as a DWORD, 1 for true and 0 for false.
        /// </summary>
        public static void SetRegistrySettingValue(string name, bool value)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(ProgramKeyPath))
            {
                key.SetValue(name, value ? 1 : 0, RegistryValueKind.DWord);
            }
        }

        private static object ReadValue(string name, bool allowMissing)
        {
            using (var key = Registry.CurrentUser.OpenSubKey(ProgramKeyPath))
            {
                var value = key == null ? null : key.GetValue(name);
                if (value == null && !allowMissing)
                {
                    throw new KeyNotFoundException("No registry value " + name + " under HKEY_CURRENT_USER\\" + ProgramKeyPath);
                }
                return value;
            }
        }
    }
}
