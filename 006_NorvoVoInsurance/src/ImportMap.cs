/*
 * Serializable settings holder: a FieldMap list, three match strings, a dupe-checking flag and a
 * dupe action string.
 */
using System;
using System.Collections.Generic;

namespace NorvoVo.Insurance
{
    [Serializable]
    public class ImportMap
    {
        public List<FieldMap> FieldMapList { get; set; }
        public String FirstMatch { get; set; }
        public String SecondMatch { get; set; }
        public String ThirdMatch { get; set; }
        public Boolean EnableDupeChecking { get; set; }
        public String DupeAction { get; set; }

        public ImportMap()
        {
            // Starts empty, so a freshly constructed instance has a non-null list to add to.
            FieldMapList = new List<FieldMap>();
        }

    }
}
