namespace NorvoVo.IconChanger
{
    /// <summary>
    /// What the host shows of the layout manager.
    /// </summary>
    internal static class GIInformation
    {
        internal const string PluginName = "Layout Manager";
        internal const string PluginDescription = "Offers to switch to the service layout when a view opens with another layout.";
        internal const string PluginAuthor = "NorvoVo";
        internal const string PluginVersion = "1.5.0.0";
    }
}
