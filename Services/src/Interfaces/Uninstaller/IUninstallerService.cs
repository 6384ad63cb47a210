namespace Services.Interfaces.Uninstaller
{
    /// <summary>
    /// The uninstaller. Only stored by its callers so far: no members.
    /// </summary>
    public interface IUninstallerService
    {
    }
}
