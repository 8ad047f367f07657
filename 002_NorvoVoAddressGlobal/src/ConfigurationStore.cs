using System.IO;
using Newtonsoft.Json;

namespace NorvoVo.AddressGlobal
{
    /// <summary>
    /// Reads and writes the address preferences as JSON in one file of the folder passed in.
    /// </summary>
    internal class ConfigurationStore
    {
        private const string FileName = "AddressGlobal.config";

        private readonly string filePath;

        /// <summary>
        /// No separator is inserted, so the folder must already end with one.
        /// </summary>
        public ConfigurationStore(string folder)
        {
            filePath = folder + FileName;
        }

        /// <summary>
        /// Loads the stored preferences; null when none were saved yet.
        /// </summary>
        public object ks()
        {
            if (!File.Exists(filePath))
                return null;
            return JsonConvert.DeserializeObject<ConfigurationItem>(File.ReadAllText(filePath));
        }

        /// <summary>
        /// Saves the preferences, replacing any stored before.
        /// </summary>
        public void kt(ConfigurationItem item)
        {
            File.WriteAllText(filePath, JsonConvert.SerializeObject(item));
        }
    }
}
