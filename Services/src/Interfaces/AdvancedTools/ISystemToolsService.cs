namespace Services.Interfaces.AdvancedTools
{
    /// <summary>
    /// Small system settings changed through the registry.
    /// </summary>
    public interface ISystemToolsService
    {
        /// <summary>
        /// Internet Explorer's start page, or null when none is set.
        /// </summary>
        string GetIEHomePage();

        void SetIEHomePage(string page);

        /// <summary>
        /// Schedules the file to be deleted by Windows at the next boot.
        /// </summary>
        void RemoveFileOnNextBoot(string path);

        /// <summary>
        /// Deletes the service's registry key with its subkeys; throws when there is no such service.
        /// </summary>
        void DeleteService(string name);
    }
}
