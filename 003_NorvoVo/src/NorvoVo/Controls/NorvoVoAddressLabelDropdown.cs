/*
 * A Windows Forms drop-down list that shows address categories and, when the user picks a category
 * different from the contact's current one, writes an address block and that category back to the
 * current contact. OnCreateControl fills the items from the "Address Category" pick list, resolves
 * contact and sub-entity field descriptors by fixed id or by display label, and subscribes to the
 * application's current-contact-changed event. That handler finds the contact's sub-entity whose
 * flag field matches a fixed marker and puts its category into Text. m_fieldsValid is false while
 * the handler runs, so the selection change that setting Text may cause does not write back. Both
 * handlers read customSubEntityManager and the descriptors, so populateDescriptors must have
 * completed first.
 */
using System;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Entities;
using Act.Framework.MutableEntities;
using Act.Framework.PickLists;
using Act.Shared.Collections;
using Act.Shared.ComponentModel;
using Act.UI;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Act.Framework;

namespace NorvoVo.Controls
{
    [CustomControl(true)]
    public class NorvoVoAddressLabelDropdown : ComboBox
    {
        #region Fields

        // Framework objects
        private ActApplication m_actApplication = null;      

        /// <summary>
        /// Set by populateDescriptors; if the lookup returns null, it and every descriptor below
        /// stay null and the item list stays empty.
        /// </summary>
        private CustomEntityDescriptor customEntityDescriptor = null;
        /// <summary>
        /// Lists a contact's sub-entities and supplies the sub-entity field descriptors; it must be
        /// set before any getCustomDescriptorByLabel call.
        /// </summary>
        private CustomSubEntityManager<CustomSubEntity> customSubEntityManager = null;

        #region Contact field descriptors
        /// <summary>
        /// Resolved by the display label "Address Category" among contact fields; it receives the
        /// chosen category text when the selection is written back.
        /// </summary>
        private ContactFieldDescriptor AddressCategoryFieldDescriptor;
        #endregion

        #region Custom entity field descriptors
        /// <summary>
        /// Resolved by case-insensitive display label among the sub-entity fields; any label with
        /// no matching field leaves its descriptor null.
        /// </summary>
        private MutableEntityFieldDescriptor AddressCategoryFieldDescriptor2;
        /// <summary>
        /// Its text, uppercased, is compared with a fixed marker string to pick the one sub-entity
        /// whose values drive the control.
        /// </summary>
        private MutableEntityFieldDescriptor shouldUpdatePrimaryFieldDescriptor;
        private MutableEntityFieldDescriptor CountryFieldDescriptor;
        private MutableEntityFieldDescriptor address3FieldDescriptor;
        private MutableEntityFieldDescriptor address2FieldDescriptor;
        private MutableEntityFieldDescriptor address1FieldDescriptor;
        private MutableEntityFieldDescriptor addressIdFieldDescriptor;
        private MutableEntityFieldDescriptor stateFieldDescriptor;
        private MutableEntityFieldDescriptor cityFieldDescriptor;
        private MutableEntityFieldDescriptor zipFieldDescriptor;
        private MutableEntityFieldDescriptor lobFieldDescriptor;
        #endregion

        #region Contact entity field descriptors
        /// <summary>
        /// Contact fields resolved by fixed id strings through GetContactFieldDescriptor, except
        /// the three resolved by display label.
        /// </summary>
        private ContactFieldDescriptor customEntityField4LabelDescriptor;
        private ContactFieldDescriptor displayNameFieldDescriptor2;
        private ContactFieldDescriptor address3FieldDescriptor2;
        private ContactFieldDescriptor address2FieldDescriptor2;
        private ContactFieldDescriptor address1FieldDescriptor2;
        private ContactFieldDescriptor customEntityField2LabelDescriptor;
        private ContactFieldDescriptor customEntityField1LabelDescriptor;
        private ContactFieldDescriptor customEntityField5LabelDescriptor;
        private ContactFieldDescriptor customEntityField6LabelDescriptor;
        private ContactFieldDescriptor customEntityField7LabelDescriptor;
        private ContactFieldDescriptor customEntityField8LabelDescriptor;
        private ContactFieldDescriptor cityFieldDescriptor2;
        private ContactFieldDescriptor stateFieldDescriptor2;
        private ContactFieldDescriptor zipFieldDescriptor2;
        private ContactFieldDescriptor countryFieldDescriptor2;
        private ContactFieldDescriptor primaryAddressFieldDescriptor;
        #endregion

        /// <summary>
        /// Set by the contact-changed handler; it is the contact that OnSelectedValueChanged reads
        /// from and writes to.
        /// </summary>
        private Contact m_currentContact;
        /// <summary>
        /// Gate for write-back: false from the start of the contact-changed handler until its end,
        /// then true even if the handler failed.
        /// </summary>
        private bool m_fieldsValid = false;
        /// <summary>
        /// Makes the fallback to the current user's contact happen at most once for this control.
        /// </summary>
        private bool m_initialized = false;



        #endregion

        #region Constructors

        public NorvoVoAddressLabelDropdown()
        {
        }

        #endregion

        #region Properties

        #region Items (override, hide)

        /// <summary>
        /// The list is filled at runtime from the pick list, so Items is kept out of the Properties
        /// window and out of designer-generated code; it still returns the base collection.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public new ComboBox.ObjectCollection Items
        {
            get
            {
                return base.Items;
            }
        }

        #endregion

        #endregion

        #region Overrides

        /// <summary>
        /// Clears the items, resolves descriptors, fills the pick-list items, then subscribes. If
        /// populateDescriptors throws, the empty catch also skips the subscription, leaving the
        /// control without contact updates.
        /// </summary>
        protected override void OnCreateControl()
        {
            // Get current application
            m_actApplication = ActApplication.Instance;

            // Disallow inline editing
            DropDownStyle = ComboBoxStyle.DropDownList;

            try
            {
                Items.Clear();

                populateDescriptors();

                // Any time the current contact changes...
                m_actApplication.CurrentContactChanged += new
                     EventHandler(m_actApplication_CurrentContactChanged);
            }
            catch
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The application outlives the control, so its handler is removed here.
            if (disposing && m_actApplication != null)
                m_actApplication.CurrentContactChanged -= m_actApplication_CurrentContactChanged;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Passes straight through to the base; the write-back logic lives in
        /// OnSelectedValueChanged.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
        }

        /// <summary>
        /// The empty body does not call the base method, so the base handling of this notification
        /// is skipped.
        /// </summary>
        protected override void OnSelectedItemChanged(EventArgs e)
        {
        }
        #endregion

        #region Methods


        /// <summary>
        /// Order matters: customSubEntityManager is assigned before the getCustomDescriptorByLabel
        /// calls that iterate its field descriptors, and the pick-list items are added only if the
        /// entity descriptor was found.
        /// </summary>
        private void populateDescriptors()
        {
            #region Custom Entity Fields

            // Get Custom Entity Descriptor
            customEntityDescriptor = m_actApplication.ActFramework.CustomEntities.GetEntityDescriptor("d67d358a-b3db-4caa-860a-67774b258dae");
            // An early return leaves the manager, all field descriptors and the item list unset.
            if (customEntityDescriptor == null)
            {
                return;
            }

            // Get Custom Sub Entity Manager
            customSubEntityManager = m_actApplication.ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(customEntityDescriptor);

            #region Descriptors for fields

            // Descriptors for the custom entities
            customEntityField1LabelDescriptor = m_actApplication.ActFramework.Contacts.GetContactFieldDescriptor("c051b1cd-0e6d-48b3-bbef-5f6e0a605096", true);

            customEntityField2LabelDescriptor = m_actApplication.ActFramework.Contacts.GetContactFieldDescriptor("1021493a-b89b-4f81-b019-7a7bebd267ec", true);

            customEntityField4LabelDescriptor = m_actApplication.ActFramework.Contacts.GetContactFieldDescriptor("00d4f906-4609-4480-b355-940125e218b0", true);

            customEntityField5LabelDescriptor = m_actApplication.ActFramework.Contacts.GetContactFieldDescriptor("6a47c4ff-c944-4f08-ab3a-ce7ead0bdf95", true);

            customEntityField6LabelDescriptor = m_actApplication.ActFramework.Contacts.GetContactFieldDescriptor("00b49e34-5d2c-436e-831f-1ade5a3d27e9", true);

            customEntityField7LabelDescriptor = m_actApplication.ActFramework.Contacts.GetContactFieldDescriptor("149b0b8a-3f0d-45eb-9886-0673d1e861b9", true);

            customEntityField8LabelDescriptor = m_actApplication.ActFramework.Contacts.GetContactFieldDescriptor("09e19a79-5b16-4915-8319-153aefba7c2d", true);

            // Descriptors for the placeholders
            address1FieldDescriptor2 = m_actApplication.ActFramework.Contacts.GetContactFieldDescriptor("738bb22a-fb05-4aff-8e99-d716e6290432", true);

            address2FieldDescriptor2 = m_actApplication.ActFramework.Contacts.GetContactFieldDescriptor("81920e6d-8cf9-4621-913c-32526c7aadfc", true);

            address3FieldDescriptor2 = m_actApplication.ActFramework.Contacts.GetContactFieldDescriptor("a87ef2d4-fc78-41f0-8950-17f6a802e3b3", true);

            cityFieldDescriptor2 = m_actApplication.ActFramework.Contacts.GetContactFieldDescriptor("ac106b2a-ee4b-4067-8360-fa9f239710a1", true);

            stateFieldDescriptor2 = m_actApplication.ActFramework.Contacts.GetContactFieldDescriptor("125571f4-1ec2-4bc1-95cc-6c9d7b77b929", true);

            zipFieldDescriptor2 = m_actApplication.ActFramework.Contacts.GetContactFieldDescriptor("d036cafa-753d-4edd-96d8-0982fc7fe244", true);

            countryFieldDescriptor2 = m_actApplication.ActFramework.Contacts.GetContactFieldDescriptor("d85aaf34-8d5c-4f5b-9f30-1f25bb8630ed", true);

            // Get contact descriptors by label
            AddressCategoryFieldDescriptor = getDescriptorByLabel("Address Category");

            // Label lookups compare case-insensitively and return the first match, or null when no
            // contact field has that display name.
            displayNameFieldDescriptor2 = getDescriptorByLabel("Display Name");

            primaryAddressFieldDescriptor = getDescriptorByLabel("Primary Address");

            // Descriptors for the custom entity stuff
            address1FieldDescriptor = getCustomDescriptorByLabel("Address 1");

            // Labels must match apart from case; for example "Zip" finds a field named "ZIP" but
            // not one named "Zip Code".
            address2FieldDescriptor = getCustomDescriptorByLabel("Address 2");

            address3FieldDescriptor = getCustomDescriptorByLabel("Address 3");

            cityFieldDescriptor = getCustomDescriptorByLabel("City");

            CountryFieldDescriptor = getCustomDescriptorByLabel("Country");

            stateFieldDescriptor = getCustomDescriptorByLabel("State");

            zipFieldDescriptor = getCustomDescriptorByLabel("Zip");

            AddressCategoryFieldDescriptor2 = getCustomDescriptorByLabel("Address Category");

            addressIdFieldDescriptor = getCustomDescriptorByLabel("Address ID");

            lobFieldDescriptor = getCustomDescriptorByLabel("Question Set - LOB");

            shouldUpdatePrimaryFieldDescriptor = getCustomDescriptorByLabel("Should Update Primary");
            #endregion
            #region Setup PickList Items

            // When the pick list is missing, the returned list is empty and AddRange adds nothing.
            List<string> m_items = LoadPickListAddressCategory();

            // If any items to display, add to dropdown
            Items.AddRange(m_items.ToArray());
            #endregion
            #endregion
        }

        #region Find Descriptor methods

        /// <summary>
        /// Linear scan over all contact field descriptors, lowercasing both sides; "primary
        /// address" would match a field displayed as "Primary Address". First match wins.
        /// </summary>
        private ContactFieldDescriptor getDescriptorByLabel(string label)
        {
            foreach (ContactFieldDescriptor cfd in m_actApplication.ActFramework.Contacts.GetContactFieldDescriptors())
            {
                if (cfd.DisplayName.ToLower().Equals(label.ToLower()))
                {
                    return cfd;
                }
            }

            return null;
        }
        /// <summary>
        /// Same scan over the sub-entity field descriptors; it reads customSubEntityManager, so it
        /// needs that field set.
        /// </summary>
        private MutableEntityFieldDescriptor getCustomDescriptorByLabel(string label)
        {
            foreach (MutableEntityFieldDescriptor cfd in customSubEntityManager.GetCustomEntityFieldDescriptors())
            {
                if (cfd.DisplayName.ToLower().Equals(label.ToLower()))
                {
                    return cfd;
                }
            }

            return null;
        }

        #endregion

        #endregion
        #region Event Handlers

        /// <summary>
        /// Refreshes the shown category for the newly current contact; m_fieldsValid is cleared
        /// first so any selection change caused by setting Text does not trigger a write.
        /// </summary>
        private void m_actApplication_CurrentContactChanged(object sender, EventArgs e)
        {
            string address = "";
            m_fieldsValid = false;
            try
            {
                m_currentContact = m_actApplication.ApplicationState.CurrentContact;
                // Only the first contact-change event after creation, and only when the application
                // state has no current contact, uses the current user's own contact.
                if (!m_initialized && m_currentContact == null)
                {
                    // Fallback used only on the first event with no current contact; m_initialized
                    // stays false while a contact is present, so a later empty event can still
                    // take this path once.
                    m_currentContact = m_actApplication.ActFramework.CurrentUser.Contact;
                    m_initialized = true;
                }
                CustomSubEntity primarySubEntity = null;
                // The out sub-entity is not used here; the result is the marked sub-entity's
                // category, or an empty string when none is marked.
                address = GetAddressFromContact(m_currentContact, out primarySubEntity);
                this.Text = address;
            }
            catch (Exception e2)
            {
                // Any failure is shown with its full exception text, and execution continues to
                // re-enable m_fieldsValid below.
                MessageBox.Show(e2.ToString());
            }
            
            m_fieldsValid = true;
        }
        /// <summary>
        /// Recomputes the stored category and writes only when Text differs from it ignoring case.
        /// Example: stored "Home", user picks "Work": the primary address field gets the block
        /// built from the marked sub-entity and the category field gets "Work"; picking "home"
        /// writes nothing.
        /// </summary>
        protected override void OnSelectedValueChanged(EventArgs e)
        {
            if (m_fieldsValid)
            {
                try
                {
                    CustomSubEntity cse = null;
                    string s = GetAddressFromContact(m_currentContact, out cse);

                    string q = "";
                    if (this.Text.ToLower() != s.ToLower())
                    {
                        q = GetAddressFromComboBox(this.Text, m_currentContact, cse);
                        // The address block always comes from the sub-entity found by the marker
                        // flag, whichever category was chosen.
                        primaryAddressFieldDescriptor.SetValue(m_currentContact, q);
                        AddressCategoryFieldDescriptor.SetValue(m_currentContact, this.Text);
                        // Update persists both field values set on the contact above.
                        m_currentContact.Update();
                    }
                }
                catch { } // swallow exceptions, don't let them unhandled up the chain
            }
            // The base call runs whether or not a write happened, so subscribers to
            // SelectedValueChanged are still notified.
            base.OnSelectedValueChanged(e);
        }


        /// <summary>
        /// categoryText is not read; the block is built from the contact's text and the
        /// sub-entity's address fields. Example: name "Contact A", "1 Main St", "Springfield",
        /// "IL", "62701", "USA" gives four lines ending "Springfield, IL, 62701" then "USA".
        /// </summary>
        private string GetAddressFromComboBox(string categoryText, Contact contact, CustomSubEntity cse)
        {
            string q = "";

            var address1 = GetTextFromRowFromCustomEntity(address1FieldDescriptor, cse);
            var w = GetTextFromRowFromCustomEntity(address2FieldDescriptor, cse);
            var x = GetTextFromRowFromCustomEntity(address3FieldDescriptor, cse);
            var cityy = GetTextFromRowFromCustomEntity(cityFieldDescriptor, cse);
            var statee = GetTextFromRowFromCustomEntity(stateFieldDescriptor, cse);
            var countrye = GetTextFromRowFromCustomEntity(CountryFieldDescriptor, cse);
            var zipe = GetTextFromRowFromCustomEntity(zipFieldDescriptor, cse);

            // The contact's ToString text forms the first line and is left out when it is empty.
            if (!string.IsNullOrEmpty(contact.ToString()))
            {
                q += contact.ToString();
                q += Environment.NewLine;
            }

            if (!string.IsNullOrEmpty(address1))
            {
                q += address1;
                q += Environment.NewLine;
            }

            if (!string.IsNullOrEmpty(w))
            {
                q += w;
                q += Environment.NewLine;
            }

            if (!string.IsNullOrEmpty(x))
            {
                q += x;
                q += Environment.NewLine;
            }

            // City and state are each followed by ", " and no line break; only zip ends that line,
            // so with an empty zip the country lands on the same line, as in "Springfield, IL,
            // USA".
            if (!string.IsNullOrEmpty(cityy))
            {
                q += cityy;
                q += ", ";
            }

            if (!string.IsNullOrEmpty(statee))
            {
                q += statee;
                q += ", ";
            }

            if (!string.IsNullOrEmpty(zipe))
            {
                q += zipe;
                q += Environment.NewLine;
            }

            // Country is last and gets no trailing line break, so the block ends without a
            // newline.
            if (!string.IsNullOrEmpty(countrye))
            {
                q += countrye;
            }
            return q;
        }

        /// <summary>
        /// Loads the contact's sub-entities with no sort criteria and returns the category of the
        /// first one whose flag text matches the marker, in list order. With no match or a null
        /// list it returns an empty string and a null sub-entity.
        /// </summary>
        private string GetAddressFromContact(Contact aContact, out CustomSubEntity primarySubEntity)
        {
            string text = "";
            CustomEntityList<CustomSubEntity> cseList = null;
            cseList = customSubEntityManager.GetCustomSubEntities(aContact, new SortCriteria[0]);

            if (cseList != null)
            {
                foreach (CustomSubEntity cse in cseList)
                {
                    var v = GetTextFromRowFromCustomEntity(AddressCategoryFieldDescriptor2, cse);
                    // Uppercasing the field text makes this comparison ignore case for a marker
                    // stored in lowercase; a null field value becomes "" and never matches.
                    if (GetTextFromRowFromCustomEntity(shouldUpdatePrimaryFieldDescriptor, cse).ToUpper() == "83920B9E-EBBE-44B0-B3B7-D04CCBE797D2")
                    {
                        primarySubEntity = cse;
                        return v;
                    }
                }
            }
            primarySubEntity = null;
            return text;
        }

        /// <summary>
        /// Null field values become an empty string, so callers can test with string.IsNullOrEmpty
        /// and call ToUpper without a null check.
        /// </summary>
        private string GetTextFromRowFromCustomEntity(MutableEntityFieldDescriptor aDescriptor, Entity anEntity)
        {
            object value = aDescriptor.GetValue(anEntity);
            return value == null ? "" : value.ToString();
        }

        /// <summary>
        /// Looks up the pick list by name and returns its values in pick-list order, mapping null
        /// values to empty strings; duplicates are kept, and a missing pick list yields an empty
        /// list.
        /// </summary>
        private List<string> LoadPickListAddressCategory()
        {
            List<string> m_items = new List<string>();

            
            // Loads pickList items into the dropdown
            PickList picklist = m_actApplication.ActFramework.PickLists.GetPickListByName("Address Category");
            if (picklist != null)
            {
                foreach (PickListItem pli in picklist.Items)
                {
                    m_items.Add(pli.Value == null ? "" : pli.Value.ToString());
                }
            }

            return m_items;
        }


        #endregion
    }
}
