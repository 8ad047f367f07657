using System.Collections.Generic;
using System.IO;

namespace KResources
{
    /// <summary>
    /// Labels of the icon changer, by key.
    /// </summary>
    internal static class KResourceLabels
    {
        internal const string ERROR = "ERROR";

        private static readonly Dictionary<string, string> labels = new Dictionary<string, string>
        {
            { "IconChanger", "Icon Changer" },
            { "Author", "NorvoVo" },
            { ERROR, "Error" },
            // The name of the host's group picture box, lower-cased as its caller compares it.
            { "pbGroupImage", "pbgroupimage" }
        };

        internal static string GetString(string key)
        {
            return labels[key];
        }
    }

    /// <summary>
    /// Messages of the icon changer, by key.
    /// </summary>
    internal static class KResourceMessages
    {
        internal const string FAILED_SAVING_SETTINGS = "FAILED_SAVING_SETTINGS";

        private static readonly Dictionary<string, string> messages = new Dictionary<string, string>
        {
            { "IconChangerDescription", "Shows an image of your choice, from a file or a web address, in the navigation bar's group picture." },
            { "Version", "1.5.0.0" },
            { FAILED_SAVING_SETTINGS, "The settings could not be saved: " }
        };

        internal static string GetString(string key)
        {
            return messages[key];
        }
    }

    internal static class KConstants
    {
        /// <summary>The cached copy of the last applied image, in the temp folder.</summary>
        internal const string sConfigName = "NorvoVo.IconChanger.image";

        internal static readonly string sPathSeparator = Path.DirectorySeparatorChar.ToString();
    }
}
