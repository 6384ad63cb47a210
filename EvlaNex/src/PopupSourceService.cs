using System;
using Services.Interfaces;

namespace EvlaNex
{
    /// <summary>
    /// Which notification started the companion, as its command line says.
    /// </summary>
    public class PopupSourceService : IPopupSourceService
    {
        public PopupSourceService(string[] args)
        {
            IsSecondUpdateAvailablePopup = Array.IndexOf(args, "--secondupdateavailable") >= 0;
        }

        public bool IsSecondUpdateAvailablePopup { get; private set; }
    }
}
