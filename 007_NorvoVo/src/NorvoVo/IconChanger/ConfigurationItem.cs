/*
 * Holds four flags, for contacts, companies, groups and opportunities, that record whether the
 * user chose not to be asked again about a layout change.
 */
using System.Windows.Forms;
using Newtonsoft.Json;

namespace NorvoVo.IconChanger
{
    /// <summary>
    /// Configuration items that are saved for the user
    /// </summary>
    public class ConfigurationItem
    {
        /// <summary>
        /// All flags start false, so a new object, or one read from JSON that lacks a key, asks
        /// every question.
        /// </summary>
        bool _questionNotAskAgainContact = false;
        bool _questionNotAskAgainCompany = false;
        bool _questionNotAskAgainGroup = false;
        bool _questionNotAskAgainOpp = false;

        /// <summary>
        /// Newtonsoft.Json saves these public properties rather than the private fields, so
        /// renaming a property changes its JSON key, and older files lose that setting.
        /// </summary>
        public bool DontAskForLayoutChangeContact
        {
            get { return _questionNotAskAgainContact; }
            set { _questionNotAskAgainContact = value; }
        }
        public bool DontAskForLayoutChangeCompany
        {
            get { return _questionNotAskAgainCompany; }
            set { _questionNotAskAgainCompany = value; }
        }
        public bool DontAskForLayoutChangeGroup
        {
            get { return _questionNotAskAgainGroup; }
            set { _questionNotAskAgainGroup = value; }
        }
        public bool DontAskForLayoutChangeOpportunity
        {
            get { return _questionNotAskAgainOpp; }
            set { _questionNotAskAgainOpp = value; }
        }
    }

}
