namespace Localization
{
    internal static class AppInfo
    {
        /// <summary>The product name shown as the caption of the host's messages.</summary>
        internal static string lb()
        {
            return NorvoVo.Host.Resources.Help_Online_Sub;
        }
    }
}
