/*
 * Holds the list of notes that is stored as JSON, and builds a default configuration with two
 * named notes.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;

namespace NorvoVo.QuickNotes
{
    public class ConfigurationItem
    {
        private List<NoteItem> _Notes;
        public List<NoteItem> Notes { get { return _Notes; } set { _Notes = value; } }
        /// <summary>
        /// The list starts empty so that Add works at once.
        /// </summary>
        public ConfigurationItem()
        {
            Notes = new List<NoteItem>();
        }
        /// <summary>
        /// Only Name is set on each seeded note.
        /// </summary>
        public static ConfigurationItem Seed()
        {
            ConfigurationItem __Result = new ConfigurationItem();
            NoteItem _Note1 = new NoteItem();
            _Note1.Name = "Types of Drugs";
            __Result.Notes.Add(_Note1);
            NoteItem _Note2 = new NoteItem();
            _Note2.Name = "Salient Features - Bajaj POS Medicare";
            __Result.Notes.Add(_Note2);
            return __Result;
        }
    }
}
