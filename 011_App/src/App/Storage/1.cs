/*
 * Stores one PageEntry as JSON in a file whose path is the working directory with "Data.info"
 * appended. Load returns null when the file is absent and rethrows any read or parse failure
 * wrapped in a new exception. Save rewrites the whole file and either returns true or throws.
 */
using System;
using System.Text;
using System.IO;
using System.IO.Pipes;
using Newtonsoft.Json;
using App.Models;

namespace App.Storage
{
    internal class FileStore
    {
        /// <summary>
        /// Static, so each new FileStore replaces this value for every instance.
        /// </summary>
        private static string _workingDir = "";
        public static string FileSuffix = @"Data.info";
        private string _fullPath = "";

        public FileStore(string workingDir)
        {
            _workingDir = workingDir;
            // Plain concatenation with no separator added: "C:\app\" gives "C:\app\Data.info",
            // while "C:\app" gives "C:\appData.info".
            _fullPath = _workingDir + FileSuffix;
        }

        public PageEntry Load()
        {
            //check the Data.info
            if (File.Exists(_fullPath))
            {
                try
                {
                    string jsonData = "";
                    using (StreamReader sr = new StreamReader(_fullPath, Encoding.UTF8))
                    {
                        string content;
                        // ReadLine strips line breaks, so the lines are joined without them.
                        while ((content = sr.ReadLine()) != null)
                        {
                            jsonData += content;
                        }
                    }
                    return JsonConvert.DeserializeObject<PageEntry>(jsonData);
                }
                catch (Exception e)
                {
                    throw new Exception(@"Failed to load settings: " + e.Message, e);
                }
            }
            else
            {
                return null;
            }
        }

        public bool Save(PageEntry entry)
        {
            try
            {
                string jsonData = JsonConvert.SerializeObject(entry);

                if (File.Exists(_fullPath))
                {
                    // The existing file is removed first, so the new content fully replaces the
                    // old.
                    File.Delete(_fullPath);
                }
                using (System.IO.TextWriter output = File.CreateText(_fullPath))
                {
                    output.Write(jsonData);
                }
                return true;
            }
            catch (Exception e)
            {
                throw new Exception(@"Failed to save settings: " + e.Message, e);
            }
        }
    }
}

namespace App.Models
{
    internal class PageEntry
    {
        public string Title { get; set; }
        public string Body { get; set; }
    }
}
