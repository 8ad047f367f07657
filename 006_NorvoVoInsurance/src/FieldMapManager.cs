/*
 * Loads and saves an ImportMap as a JSON file using Newtonsoft.Json. LoadConfig reads the file as
 * UTF-8 and deserializes it, and SaveConfig serializes the map and overwrites the file. Both wrap
 * any failure in a new Exception that keeps the original as its inner exception.
 */
using System;
using System.IO;
using Newtonsoft.Json;

namespace NorvoVo.Insurance
{
    public class FieldMapManager
    {
        public ImportMap LoadConfig(string filePath)
        {
            // A missing file returns null instead of throwing, so callers must check for null.
            if (File.Exists(filePath))
            {
                ImportMap result;
                try
                {
                    string tempString = "";

                    using (System.IO.StreamReader sr = new System.IO.StreamReader(filePath, System.Text.Encoding.UTF8))
                    {
                        string line;
                        while ((line = sr.ReadLine()) != null)
                        {
                            // Line breaks are dropped as lines are joined, which does not change
                            // how JSON parses between tokens.
                            tempString += line;
                        }
                    }

                    result = JsonConvert.DeserializeObject<ImportMap>(tempString);

                }
                catch (Exception ex)
                {
                    throw new Exception("Could not load import map config file. Message: " + ex.Message, ex);
                }
                return result;
            }
            return null;
        }

        public bool SaveConfig(ImportMap o, string filePath)
        {

            try
            {

                // Serializing before the delete means a serialization failure leaves the existing
                // file untouched.
                string _output = JsonConvert.SerializeObject(o);

                if (File.Exists(filePath))
                    File.Delete(filePath);

                using (TextWriter tw = File.CreateText(filePath))
                {
                    tw.Write(_output);
                }



                // Failures throw instead of returning false, so the result is true whenever this
                // method returns.
                return true;

            }
            catch (Exception ex)
            {
                throw new Exception("Could not save import config map. Message: " + ex.Message, ex);
            }
        }

    }
}
