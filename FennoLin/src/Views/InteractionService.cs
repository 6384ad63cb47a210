/*
 * Runs the program's user dialogs synchronously on the calling thread and wraps each outcome in an
 * already completed task. The dialogs are a file picker and FennolinMessageBox.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using FennoLin.Interfaces;
using Microsoft.Win32;

namespace FennoLin.Views
{
    /// <summary>
    /// The WPF dialogs behind IInteractionService: an open-file dialog and FennolinMessageBox.
    /// </summary>
    public class InteractionService : IInteractionService
    {
        public Task<IEnumerable<string>> GetUserSelectedFilesAsync(bool multiselect)
        {
            var dialog = new OpenFileDialog { Multiselect = multiselect };
            // A cancelled or closed dialog yields an empty sequence, not null.
            var files = dialog.ShowDialog() == true ? dialog.FileNames : Enumerable.Empty<string>();
            return Task.FromResult(files);
        }

        public Task ShowAlertAsync(string message, string title)
        {
            // The alert text goes into the header part and the message part stays empty. The
            // OK/Cancel result is ignored.
            FennolinMessageBox.ShowDialog(title, message, "", FennoLinMessageBoxType.OK, "OK", false, false, "", null, 500, 220, TextAlignment.Center, "Cancel", null);
            return Task.FromResult(0);
        }
    }
}
