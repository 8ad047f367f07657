/*
 * Stores a ConfigurationItem as JSON in a file under the user's roaming application-data folder.
 * The static constructor sets the file name from the string table. The instance constructor builds
 * the folder path, creates the folder if needed, and sets FilePath, which LoadConfiguration and
 * SaveConfiguration both read. Errors from either method are rethrown with a message prefix from
 * the string table.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.IO;
using NorvoVo.IconChanger;

namespace ConfigStorage
{
    /// <summary>
    /// Stores user configuration items
    /// </summary>
    class ConfigFileStore
    {
        /// <summary>
        /// Shared by all instances; each constructor call overwrites it with the same combined
        /// folder path.
        /// </summary>
        private static string _configFileLocation;

        public static object FileName;

        /// <summary>
        /// Stays an empty string until the constructor finishes; it is typed as object, so every
        /// use casts it back to string.
        /// </summary>
        public object FilePath;

        static ConfigFileStore()
        {
            _configFileLocation = "";
            FileName = LookupText(184);
        }

        public ConfigFileStore(string configFileAlternateLocation)
        {
            FilePath = "";
            // The subfolder name comes from the string table; CreateDirectory is called only when
            // that folder is absent.
            _configFileLocation = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), LookupText(0));
            if (!Directory.Exists(_configFileLocation))
            {
                Directory.CreateDirectory(_configFileLocation);
            }
            FilePath = System.IO.Path.Combine(_configFileLocation, (string)FileName);
        }

        /// <summary>
        /// Load the configuration file from the file system
        /// </summary>
        /// <returns></returns>
        public ConfigurationItem LoadConfiguration()
        {
            try
            {
                if (File.Exists((string)FilePath))
                {
                    string configFileContents = "";
                    using (var streamReader = new StreamReader((string)FilePath, Encoding.Default))
                    {
                        string line;
                        while ((line = streamReader.ReadLine()) != null)
                        {
                            // Lines are appended with no separator, so line breaks are dropped
                            // before the text is parsed as JSON.
                            configFileContents += line;
                        }
                    }

                    ConfigurationItem settings = JsonConvert.DeserializeObject<ConfigurationItem>(configFileContents);
                    return settings;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(LookupText(30) + ex.Message, ex);
            }
            // Reached only when no file exists at FilePath, so callers must treat null as meaning
            // no saved settings.
            return null;
        }

        /// <summary>
        /// Save the configuration file to the file system
        /// </summary>
        /// <param name="settingsToSave">ConfigurationItem object to save</param>
        /// <returns>boolean indicates success or failure</returns>
        public bool SaveConfiguration(ConfigurationItem settingsToSave)
        {
            try
            {
                string serializedSettings = JsonConvert.SerializeObject(settingsToSave);
                if (File.Exists((string)FilePath))
                {
                    // The old file is removed before a new one is written; the method either
                    // returns true or throws, and never returns false.
                    File.Delete((string)FilePath);
                }
                using (TextWriter tw = File.CreateText((string)FilePath))
                {
                    tw.Write(serializedSettings);
                }
                return true;

            }
            catch (Exception ex)
            {
                throw new Exception(LookupText(110) + ex.Message, ex);
            }
        }

        /// <summary>
        /// Casts the string-table entry at the given index to string; the file name, subfolder and
        /// error prefixes in this class all come from here.
        /// </summary>
        internal static string LookupText(int index)
        {
            return (string)d.StringTable.jq(index);
        }

    }
}
