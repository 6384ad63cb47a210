using System.Collections.Generic;

namespace Services.Interfaces.AdvancedTools
{
    /// <summary>
    /// Reads and edits the Windows hosts file line by line.
    /// </summary>
    public interface IHostsFileToolsService
    {
        string GetHostsFileLocation();

        bool HostsFileExists();

        /// <summary>
        /// The file's lines; none when the file is missing.
        /// </summary>
        IList<string> GetLines();

        /// <summary>
        /// Comments out the active lines of the range and uncomments the commented ones, saves the
        /// file and returns its lines afterwards. Blank lines stay as they are.
        /// </summary>
        IList<string> ToggleLines(int fromIndex, int count);

        /// <summary>
        /// Removes the range of lines, saves the file and returns its lines afterwards.
        /// </summary>
        IList<string> DeleteLines(int fromIndex, int count);

        void OpenHostsFileInNotePad();
    }
}
