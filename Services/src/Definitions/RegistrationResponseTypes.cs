namespace Services.Definitions
{
    /// <summary>
    /// The answers of the licence check: only Active means a registered copy.
    /// </summary>
    public enum RegistrationResponseTypes
    {
        Active,
        NotRegistered,
        Invalid
    }
}
