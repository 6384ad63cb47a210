/*
 * Reads and edits a hosts file as a list of lines. Every call re-reads the file from disk, so no
 * lines are cached between calls. ToggleLines and DeleteLines change the fresh copy, write the
 * whole file back through Save and return the lines that were written. By default the path is the
 * system folder's drivers\etc\hosts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Services.Interfaces.AdvancedTools;

namespace Services.AdvancedTools
{
    /// <summary>
    /// Hosts file tools working on the system's hosts file, or on the file handed in.
    /// </summary>
    public class HostsFileToolsService : IHostsFileToolsService
    {
        /// <summary>
        /// Fixed at construction; every method below works only on this path.
        /// </summary>
        private readonly string _hostsFilePath;

        public HostsFileToolsService()
            : this(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "drivers", "etc", "hosts"))
        {
        }

        public HostsFileToolsService(string hostsFilePath)
        {
            _hostsFilePath = hostsFilePath;
        }

        public string GetHostsFileLocation()
        {
            return _hostsFilePath;
        }

        public bool HostsFileExists()
        {
            return File.Exists(_hostsFilePath);
        }

        public IList<string> GetLines()
        {
            return ReadLines();
        }

        /// <summary>
        /// The range covers indexes fromIndex to fromIndex + count - 1 of the lines as they are
        /// read now.
        /// </summary>
        public IList<string> ToggleLines(int fromIndex, int count)
        {
            var lines = ReadLines();
            for (var i = fromIndex; i < fromIndex + count; i++)
            {
                var trimmed = lines[i].TrimStart();
                if (trimmed.StartsWith("#"))
                {
                    lines[i] = lines[i].Remove(lines[i].IndexOf('#'), 1);
                }
                else if (trimmed.Length > 0)
                {
                    lines[i] = "#" + lines[i];
                }
            }
            return Save(lines);
        }

        public IList<string> DeleteLines(int fromIndex, int count)
        {
            var lines = ReadLines();
            lines.RemoveRange(fromIndex, count);
            return Save(lines);
        }

        public void OpenHostsFileInNotePad()
        {
            // The path is quoted so that a path with spaces reaches Notepad as one argument.
            Process.Start("notepad.exe", "\"" + _hostsFilePath + "\"");
        }

        private List<string> ReadLines()
        {
            // A missing file reads as an empty list instead of throwing.
            return HostsFileExists() ? new List<string>(File.ReadAllLines(_hostsFilePath)) : new List<string>();
        }

        private IList<string> Save(IList<string> lines)
        {
            File.WriteAllLines(_hostsFilePath, lines);
            return lines;
        }
    }
}
