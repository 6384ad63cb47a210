namespace Services.Models.Antispyware
{
    /// <summary>
    /// One found spyware item. No spyware engine exists, so nothing creates one yet.
    /// </summary>
    public class FileSpyware
    {
        public string FileName { get; set; }
    }
}
