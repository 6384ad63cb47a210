namespace Services.Interfaces.Antispyware
{
    /// <summary>
    /// Removes found spyware files. Only stored by its callers so far: no members.
    /// </summary>
    public interface IFileSpywareFixer
    {
    }
}
