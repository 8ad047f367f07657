namespace NorvoVo.AddressGlobal
{
    /// <summary>
    /// The address preferences, saved as JSON by ConfigurationStore.
    /// </summary>
    public class ConfigurationItem
    {
        public bool UpdateLabelAutomatically { get; set; }
        public bool UseBusinessAddress { get; set; }
        public bool UseHomeAddress { get; set; }
    }
}
