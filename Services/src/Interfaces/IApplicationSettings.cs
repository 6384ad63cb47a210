namespace Services.Interfaces
{
    /// <summary>
    /// The program's settings. Only stored by its callers so far: no members.
    /// </summary>
    public interface IApplicationSettings
    {
    }
}
