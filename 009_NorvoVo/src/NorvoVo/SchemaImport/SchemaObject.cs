/*
 * Holds one schema entry: a name, schema text and details, plus two lists of LayoutObject items
 * kept separately as layouts and labels. All members are plain get/set properties over private
 * fields, and ToString returns the name, so a list control showing these objects lists each by
 * name.
 */
using System.Collections.Generic;
using NorvoVo.SchemaImport.Resources;

namespace NorvoVo.SchemaImport
{
    public class SchemaObject
    {
        private string mName;
        private string mSchema;
        private string mDetails;
        private List<LayoutObject> mLayouts;
        private List<LayoutObject> mLabels;

        public string Name
        {
            get
            {
                return mName;
            }
            set
            {
                mName = value;
            }
        }

        public string Schema
        {
            get
            {
                return mSchema;
            }
            set
            {
                mSchema = value;
            }
        }

        public string Details
        {
            get
            {
                return mDetails;
            }
            set
            {
                mDetails = value;
            }
        }

        public List<LayoutObject> Layouts
        {
            get
            {
                return mLayouts;
            }
            set
            {
                mLayouts = value;
            }
        }

        public List<LayoutObject> Labels
        {
            get
            {
                return mLabels;
            }
            set
            {
                mLabels = value;
            }
        }

        /// <summary>
        /// Starts both lists empty so callers can add to them at once; the setters still allow
        /// replacing them, null included.
        /// </summary>
        public SchemaObject()
        {
            Layouts = new List<LayoutObject>();

            Labels = new List<LayoutObject>();
        }

        /// <summary>
        /// Returns null when Name was never set.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
