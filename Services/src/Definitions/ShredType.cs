namespace Services.Definitions
{
    /// <summary>
    /// How a file is removed. Normal is a plain delete.
    /// </summary>
    public enum ShredType
    {
        Normal
    }
}
