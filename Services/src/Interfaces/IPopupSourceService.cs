namespace Services.Interfaces
{
    /// <summary>
    /// Tells a pop-up which notification started it, as read from the companion's command line.
    /// </summary>
    public interface IPopupSourceService
    {
        bool IsSecondUpdateAvailablePopup { get; }
    }
}
