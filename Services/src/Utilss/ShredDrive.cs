namespace Services.Utilss
{
    /// <summary>
    /// A drive offered for scanning, named by its root path (e.g. C:\).
    /// </summary>
    public class ShredDrive
    {
        public string DisplayName { get; set; }
    }
}
