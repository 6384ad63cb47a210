using System.Collections.Generic;
using System.Threading.Tasks;

namespace FennoLin.Interfaces
{
    /// <summary>
    /// The dialogs a view model asks the user through, kept behind an interface so view models
    /// hold no window types.
    /// </summary>
    public interface IInteractionService
    {
        /// <summary>
        /// The files the user picked; empty when the dialog is cancelled.
        /// </summary>
        Task<IEnumerable<string>> GetUserSelectedFilesAsync(bool multiselect);

        Task ShowAlertAsync(string message, string title);
    }
}
