using System;
using System.IO;

namespace Services.Utils
{
    /// <summary>
    /// File helpers.
    /// </summary>
    public static class FileUtils
    {
        /// <summary>
        /// The path of a file beside the running program (its base directory), where both
        /// executables are installed.
        /// </summary>
        public static string GetPathOfFileInSameDirectory(string fileName)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
        }
    }
}
