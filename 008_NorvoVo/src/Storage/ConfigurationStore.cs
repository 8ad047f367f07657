/*
 * Reads and writes a ConfigurationItem as JSON in one file, whose path is the path given to the
 * constructor followed by an extension looked up once when the type is first used. Load and Save
 * each wrap any failure in a new exception whose message is a looked-up prefix plus the inner
 * message.
 */
using System;
using System.Text;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using NorvoVo.QuickNotes;

namespace Storage
{
    class ConfigurationStore
    {
        private static string basePath;
        public static string fileExtension;
        public string FilePath;

        static ConfigurationStore()
        {
            basePath = "";
            fileExtension = LookupString(1278);
        }

        public ConfigurationStore(string path)
        {
            // basePath is static, so each new store overwrites it, but FilePath is fixed here per
            // instance.
            basePath = path;
            FilePath = basePath + fileExtension;
        }

        public ConfigurationItem Load()
        {
            try
            {
                if (!File.Exists(FilePath))
                {
                    // A missing file gives null, not an error, so callers must check for it.
                    return null;
                }
                string content = "";
                using (StreamReader reader = new StreamReader(FilePath, Encoding.UTF8))
                {
                    string line;
                    // Lines are joined with no separator; JSON needs no whitespace between tokens,
                    // so the text still parses.
                    while ((line = reader.ReadLine()) != null)
                    {
                        content = content + line;
                    }
                }
                return JsonConvert.DeserializeObject<ConfigurationItem>(content);
            }
            catch (Exception ex)
            {
                throw new Exception(LookupString(1124) + ex.Message, ex);
            }
        }

        /// <summary>
        /// Returns true on success; any failure throws, so false is never returned.
        /// </summary>
        public Boolean Save(ConfigurationItem item)
        {
            try
            {
                string json = JsonConvert.SerializeObject(item);
                if (File.Exists(FilePath))
                {
                    File.Delete(FilePath);
                }
                using (TextWriter writer = File.CreateText(FilePath))
                {
                    writer.Write(json);
                }
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception(LookupString(1204) + ex.Message, ex);
            }
        }

        internal static string LookupString(int id)
        {
            return (string)e.ResourceLookup.sm(id);
        }
    }
}
