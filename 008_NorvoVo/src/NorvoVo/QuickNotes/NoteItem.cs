/*
 * A named note holding a list of string values, where equality and hashing depend only on the
 * name, so two items with the same name match whatever their values.
 */
using System.Collections.Generic;

namespace NorvoVo.QuickNotes
{
    public class NoteItem
    {
        public string Name { get; set; }
        public List<string> NoteValues { get; set; }

        public NoteItem()
        {
            NoteValues = new List<string>();

        }

        public NoteItem(string name)
        {
            Name = name;
            NoteValues = new List<string>();

        }

        public override string ToString()
        {
            return Name;

        }

        public override bool Equals(object o)
        {
            try
            {
                // A null or non-NoteItem argument makes the cast give null, and the thrown
                // exception is caught to return false.
                if ((o as NoteItem).Name == Name)
                    return true;
                else
                    return false;

            }
            catch
            {
                return false;
            }

        }

        public override int GetHashCode()
        {
            // Throws when Name is null, as after the parameterless constructor.
            return Name.GetHashCode();

        }
    }
}
