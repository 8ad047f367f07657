namespace NorvoVo.Insurance
{
    /// <summary>
    /// What an import creates: contacts, or policy rows of the current contact.
    /// </summary>
    public enum ImportTarget
    {
        Contact,
        Policy
    }
}
