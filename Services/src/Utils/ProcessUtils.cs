using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

namespace Services.Utils
{
    /// <summary>
    /// Process helpers.
    /// </summary>
    public static class ProcessUtils
    {
        /// <summary>
        /// Opens url with its default handler. Where no handler starts, message is shown in a
        /// message box when showMessageOnFailure is true.
        /// </summary>
        public static void StartDefaultBrowser(string url, string message, bool showMessageOnFailure)
        {
            try
            {
                Process.Start(url);
            }
            catch (Win32Exception)
            {
                if (showMessageOnFailure)
                {
                    MessageBox.Show(message);
                }
            }
        }
    }
}
