/*
 * Mirrors a contact's business and home address fields into rows of a custom sub-entity table
 * linked to that contact, then builds a salutation and a mailing-label text from those rows and
 * writes both back to contact fields. At logon, after a license check, OnActLogon loads the stored
 * configuration, resolves the custom table and every field descriptor, and, only when the table
 * exists, registers two menu commands and starts tracking the current contact. While a contact is
 * tracked, edits to its name, partner or address fields resync its address rows, move the label
 * flag, refresh the salutation and, if configured, rebuild the label. The two commands run the
 * same work over the whole current contact list behind a progress window, with _batchRunning set
 * so the field-change handler ignores the writes they cause. The descriptors and the sub-entity
 * manager resolved at logon are shared by every later method, so the rest depends on OnActLogon
 * having completed with the table available.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.ComponentModel;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Entities;
using Act.Framework.MutableEntities;
using Act.Framework.Roles;
using Act.Framework.SupplementalFiles;
using Act.Framework.Users;
using Act.Shared.Collections;
using Act.UI;
using Act.UI.Core;
using NorvoVo.CustomTables;
using NorvoVo.Lic;
using NorvoVo.Plugin;

namespace NorvoVo.AddressGlobal
{
    public partial class AddressTable : CPlugin
    {
        #region declares...
        /// <summary>
        /// Holds the same resource ids that OnActLogon passes to GetContactFieldByColumn for the
        /// seven business and seven home address columns; 696 is not among them. IsAddressField
        /// compares a changed field name with the string each id yields, so a new address column
        /// needs its id added here or edits to it will not trigger a resync.
        /// </summary>
        private static readonly int[] AddressFieldIds = { 284, 340, 396, 452, 506, 562, 630, 746, 794, 842, 890, 936, 984, 1044 };

        /// <summary>
        /// Gates Alert: while false, exception text caught in AddressTable_FieldChanged is dropped
        /// without any message box.
        /// </summary>
        private bool _showAlerts;
        /// <summary>
        /// Makes the first ActApp_OnCurrentContactChanged call track the current user's own contact
        /// instead of the application's current contact; it turns true after that first call.
        /// </summary>
        private bool _contactHandlerInitialized;
        private ucAddressPrefs _ucPrefs;
        /// <summary>
        /// Created in OnActLogon from GetConfigurationFolder; LoadConfiguration and OnSave both go
        /// through it.
        /// </summary>
        private ConfigurationStore _configStore;
        /// <summary>
        /// Replaced on every LoadConfiguration; when loading throws it keeps whatever value it held
        /// before.
        /// </summary>
        private ConfigurationItem _configItem;
        private CustomEntityDescriptor _ced;
        /// <summary>
        /// Every address-row query and creation goes through this manager; it stays null when the
        /// custom table is not found.
        /// </summary>
        private CustomSubEntityManager<ActCustomEntity> _cesm;
        /// <summary>
        /// The contact whose FieldChanged event has AddressTable_FieldChanged attached; the handler
        /// always works on this contact, because the event passes only a field name.
        /// </summary>
        private Contact _lastCurrentContact;
        /// <summary>
        /// Read to choose which address row feeds the label, and written when a label is rebuilt or
        /// when the handler finds it empty.
        /// </summary>
        private ContactFieldDescriptor _cfdAddressType;
        /// <summary>
        /// When true, UpdateAddressLabel leaves the contact unchanged.
        /// </summary>
        private ContactFieldDescriptor _cfdLabelLocked;
        private MutableEntityFieldDescriptor _fdAddress1;
        private MutableEntityFieldDescriptor _fdAddress2;
        private MutableEntityFieldDescriptor _fdAddress3;
        private MutableEntityFieldDescriptor _fdCity;
        private MutableEntityFieldDescriptor _fdCountry;
        private MutableEntityFieldDescriptor _fdState;
        private MutableEntityFieldDescriptor _fdZipCode;
        /// <summary>
        /// Distinguishes business rows from home rows; every row query in this class filters on it.
        /// </summary>
        private MutableEntityFieldDescriptor _fdAddressType;
        private MutableEntityFieldDescriptor _fdIsBusinessAddress;
        private MutableEntityFieldDescriptor _fdIsHomeAddress;
        /// <summary>
        /// Marks the address row that the label is built from; ClearLabelFlags, the two Copy
        /// methods and MarkLabelEntity move this flag between rows.
        /// </summary>
        private MutableEntityFieldDescriptor _fdUseForLabel;
        /// <summary>
        /// Set only by InitializeCustomEntityDescriptor; OnActLogon registers the commands and the
        /// contact handler only when it is true.
        /// </summary>
        private bool _customTableAvailable;
        private bool _batchRunning; // Prevents the field changed handler from firing while a batch update runs...
        /// <summary>
        /// Display name of the custom table, read in the constructor and looked up by
        /// InitializeCustomEntityDescriptor.
        /// </summary>
        private string _CEDStandarDescriptor;
        private ContactFieldDescriptor _cfdBusinessAddress1;
        private ContactFieldDescriptor _cfdBusinessAddress2;
        private ContactFieldDescriptor _cfdBusinessAddress3;
        private ContactFieldDescriptor _cfdBusinessCity;
        private ContactFieldDescriptor _cfdBusinessState;
        private ContactFieldDescriptor _cfdBusinessCountry;
        private ContactFieldDescriptor _cfdBusinessZipCode;
        /// <summary>
        /// Not copied anywhere; a change to this field counts as an address change in
        /// AddressTable_FieldChanged.
        /// </summary>
        private ContactFieldDescriptor _cfdLabelSourceField;
        private ContactFieldDescriptor _cfdAddressLabel;
        /// <summary>
        /// Partner name fields feed both UpdateSalutation and the name block of UpdateAddressLabel.
        /// </summary>
        private ContactFieldDescriptor _cfdPartnerFirstName;
        private ContactFieldDescriptor _cfdPartnerLastName;
        private ContactFieldDescriptor _cfdSalutation;
        private ContactFieldDescriptor _cfdSalutationLocked;
        private ContactFieldDescriptor _cfdHomeAddress1;
        private ContactFieldDescriptor _cfdHomeAddress2;
        private ContactFieldDescriptor _cfdHomeAddress3;
        private ContactFieldDescriptor _cfdHomeCity;
        private ContactFieldDescriptor _cfdHomeState;
        private ContactFieldDescriptor _cfdHomeCountry;
        private ContactFieldDescriptor _cfdHomeZipCode;
        /// <summary>
        /// Backing field of ActApp; it must be assigned before OnActLogon runs, since every method
        /// reaches the framework through it.
        /// </summary>
        private ActApplication _application;
        #endregion

        public AddressTable()
        {
            // The preferences control is created here, not at logon, so ConfigurationInterface can
            // return it even before OnActLogon has run.
            _ucPrefs = new ucAddressPrefs();
            _CEDStandarDescriptor = GetResourceString(3358);
            InitializeInstance(this);
        }

        #region methods - Act!'s plugin interface methods...  - MUST BE PRESENT!
        public void OnActLogon() // REQUIRED!!
        {
            // Returning here leaves every descriptor, the store and the manager null, so no
            // command or handler is registered for an unlicensed install.
            if( !QLicenseManager.GetInstance.IsLicenseActivated() )
                return;
            _configStore = new ConfigurationStore(GetConfigurationFolder());
            // Order matters: the checkboxes below are filled from _configItem, and
            // InitializeCustomEntityDescriptor must come before the _fd lookups because
            // GetMutableEntityFieldDescriptor returns null while _cesm is null.
            LoadConfiguration();
            InitializeCustomEntityDescriptor();
            _ucPrefs.ckbUpdateAddressLabelAutomatically.Checked = _configItem.UpdateLabelAutomatically;
            _ucPrefs.rbBusinessAddress.Checked = _configItem.UseBusinessAddress;
            _ucPrefs.rbHomeAddress.Checked = _configItem.UseHomeAddress;
            // Fields with a column resource are resolved by column; the rest are matched by
            // case-insensitive display name, which yields null when no field matches.
            _cfdAddressType = GetContactFieldDescriptor(GetResourceString(256));
            _cfdBusinessAddress1 = GetContactFieldByColumn(284);
            _cfdBusinessAddress2 = GetContactFieldByColumn(340);
            _cfdBusinessAddress3 = GetContactFieldByColumn(396);
            _cfdBusinessCity = GetContactFieldByColumn(452);
            _cfdBusinessState = GetContactFieldByColumn(506);
            _cfdBusinessCountry = GetContactFieldByColumn(562);
            _cfdBusinessZipCode = GetContactFieldByColumn(630);
            _cfdLabelSourceField = GetContactFieldByColumn(696);
            _cfdHomeAddress1 = GetContactFieldByColumn(746);
            _cfdHomeAddress2 = GetContactFieldByColumn(794);
            _cfdHomeAddress3 = GetContactFieldByColumn(842);
            _cfdHomeCity = GetContactFieldByColumn(890);
            _cfdHomeState = GetContactFieldByColumn(936);
            _cfdHomeCountry = GetContactFieldByColumn(984);
            _cfdHomeZipCode = GetContactFieldByColumn(1044);
            _cfdLabelLocked = GetContactFieldDescriptor(GetResourceString(1102));
            _cfdAddressLabel = GetContactFieldDescriptor(GetResourceString(1202));
            _cfdPartnerFirstName = GetContactFieldDescriptor(GetResourceString(1232));
            _cfdPartnerLastName = GetContactFieldDescriptor(GetResourceString(1270));
            _cfdSalutation = GetContactFieldDescriptor(GetResourceString(1302));
            _cfdSalutationLocked = GetContactFieldDescriptor(GetResourceString(1342));
            _fdAddress1 = GetMutableEntityFieldDescriptor(GetResourceString(1378));
            _fdAddress2 = GetMutableEntityFieldDescriptor(GetResourceString(1400));
            _fdAddress3 = GetMutableEntityFieldDescriptor(GetResourceString(1422));
            _fdCity = GetMutableEntityFieldDescriptor(GetResourceString(1444));
            _fdCountry = GetMutableEntityFieldDescriptor(GetResourceString(1456));
            _fdState = GetMutableEntityFieldDescriptor(GetResourceString(1474));
            _fdZipCode = GetMutableEntityFieldDescriptor(GetResourceString(1494));
            // Uses the same resource id as _cfdAddressType, so the contact field and the row field
            // share one display name; _fdUseForLabel likewise shares id 1202 with
            // _cfdAddressLabel.
            _fdAddressType = GetMutableEntityFieldDescriptor(GetResourceString(256));
            _fdIsBusinessAddress = GetMutableEntityFieldDescriptor(GetResourceString(1520));
            _fdIsHomeAddress = GetMutableEntityFieldDescriptor(GetResourceString(1542));
            _fdUseForLabel = GetMutableEntityFieldDescriptor(GetResourceString(1202));
            if( _customTableAvailable )
            {
                // Positions 0 and 1 place the two commands first and second under their parent;
                // AddCommand removes an existing command of the same name first, so a repeated
                // logon does not duplicate them.
                AddCommand(GetResourceString(1568), GetResourceString(1728), (Icon)IconProvider.ao(), false, new CommandHandler(OnUpdateSalutations), 0);
                AddCommand(GetResourceString(1784), GetResourceString(1928), (Icon)IconProvider.an(), false, new CommandHandler(OnUpdateAddressLabels), 1);
                ActApp.CurrentContactChanged += new EventHandler( ActApp_OnCurrentContactChanged );
                // Calling the handler directly with nulls attaches field tracking at once instead
                // of waiting for the first contact change; since _contactHandlerInitialized is
                // still false, this call tracks the current user's contact.
                ActApp_OnCurrentContactChanged(null, null);
            }
        }
        private string GetConfigurationFolder()
        {
            // Gets the workgroup documents path; the trailing-separator check below assumes it is
            // non-empty, since Substring(Length - 1, 1) throws on an empty string.
            string path = ActApp.ActFramework.SupplementalFileManager.Workgroup.GetTypePath(SupplementalType.Documents, true);
            string separator = GetResourceString(1982);
            // A path already ending in the separator is returned as is; otherwise one separator is
            // appended, so the store always receives a folder path ending in it.
            if( !path.Substring(path.Length - 1, 1).Equals(separator) )
                path = path + separator;
            return path;
        }
        private void OnUpdateSalutations(string command)
        {
            ContactList contacts = ActApp.ApplicationState.CurrentContactList;
            // An empty or missing list only shows the message and returns, before any confirmation
            // or progress window.
            if( contacts == null || contacts.Count == 0 )
            {
                MessageBox.Show(GetResourceString(1988), GetResourceString(2226), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // The confirmation text embeds the contact count, and anything other than Yes cancels
            // before any contact is touched.
            if( MessageBox.Show(GetResourceString(2280) + contacts.Count.ToString() + GetResourceString(2382), GetResourceString(2500), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes )
                return;
            ProgressWindow progress = new ProgressWindow();
            progress.progressBar1.Value = 0;
            // Maximum equals the count and the value is raised before each contact, so the bar
            // reaches Maximum on the last one.
            progress.progressBar1.Maximum = contacts.Count;
            progress.Show();
            try
            {
                foreach( Contact contact in contacts )
                {
                    progress.progressBar1.Value = progress.progressBar1.Value + 1;
                    progress.lblContact.Text = contact.ToString();
                    // Lets the progress window repaint and stay responsive during the loop, which
                    // runs on the UI thread.
                    Application.DoEvents();
                    // Set before each write so that field changes caused by UpdateSalutation are
                    // ignored by AddressTable_FieldChanged.
                    _batchRunning = true;
                    UpdateSalutation(contact);
                }
                MessageBox.Show(GetResourceString(2598), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch
            {}
            // An exception from any contact ends the loop with no message and skips the completion
            // box; the window is still closed and the flag reset here.
            progress.Close();
            _batchRunning = false;
        }
        private void OnUpdateAddressLabels(string command)
        {
            ContactList contacts = ActApp.ApplicationState.CurrentContactList;
            if( contacts == null || contacts.Count == 0 )
            {
                MessageBox.Show(GetResourceString(1988), GetResourceString(2698), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            AddressTypeSelectorForm selector = new AddressTypeSelectorForm();
            // The selector must return Yes; its radio choice is passed as both preference flags
            // below, so the chosen kind's rows get the label flag instead of the configured
            // preference.
            if( selector.ShowDialog() != DialogResult.Yes )
                return;
            if( MessageBox.Show(GetResourceString(2758) + contacts.Count.ToString() + GetResourceString(2382), GetResourceString(2858), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes )
                return;
            ProgressWindow progress = new ProgressWindow();
            progress.progressBar1.Value = 0;
            progress.progressBar1.Maximum = contacts.Count;
            progress.Show();
            try
            {
                foreach( Contact contact in contacts )
                {
                    progress.progressBar1.Value = progress.progressBar1.Value + 1;
                    progress.lblContact.Text = contact.ToString();
                    Application.DoEvents();
                    _batchRunning = true;
                    // Per contact the order is: clear every label flag, resync business then home
                    // rows (each may re-flag its kind), refresh the salutation, then rebuild the
                    // label from the first row of the chosen type.
                    ClearLabelFlags(contact);
                    CustomEntityList<ActCustomEntity> entities = GetBusinessAddresses(contact);
                    SyncBusinessAddresses(entities, contact, selector.rbBusiness.Checked, selector.rbHome.Checked);
                    entities = GetHomeAddresses(contact);
                    SyncHomeAddresses(entities, contact, selector.rbBusiness.Checked, selector.rbHome.Checked);
                    UpdateSalutation(contact);
                    // Business is used only when its radio is checked; any other result builds the
                    // label from the home-type row.
                    if( selector.rbBusiness.Checked )
                        UpdateAddressLabel(GetResourceString(2934), contact);
                    else
                        UpdateAddressLabel(GetResourceString(2954), contact);
                }
                MessageBox.Show(GetResourceString(2598), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                // Also when a contact throws, so the window closes and field tracking resumes.
                progress.Close();
                _batchRunning = false;
            }
        }
        private void UpdateAddressLabel(string addressType, Contact contact)
        {
            // Locked contacts keep their label and address type; the cast assumes the lock field
            // holds a boolean.
            if( (bool)_cfdLabelLocked.GetValue(contact) )
                return;
            string label = "";
            // Only the first row whose type equals addressType is used; with no such row the
            // method returns without writing label, type or Update.
            CustomEntityList<ActCustomEntity> entities = _cesm.GetCustomSubEntities(contact, new SortCriteria[0], new IFilterCriteria[] { new ComparisonFilterCriteria(_fdAddressType, ComparisonFilterCriteria.Operation.Equals, addressType) });
            if( entities == null || entities.Count == 0 )
                return;
            CustomSubEntity entity = entities[0];
            string address1 = GetFieldText(entity, _fdAddress1);
            string address2 = GetFieldText(entity, _fdAddress2);
            string address3 = GetFieldText(entity, _fdAddress3);
            string city = GetFieldText(entity, _fdCity);
            string state = GetFieldText(entity, _fdState);
            string country = GetFieldText(entity, _fdCountry);
            string zipCode = GetFieldText(entity, _fdZipCode);
            string company = contact.Company;
            string separator = GetResourceString(2966);
            string joiner = GetResourceString(2992);
            string partnerFirstName = GetFieldText(contact, _cfdPartnerFirstName);
            string partnerLastName = GetFieldText(contact, _cfdPartnerLastName);
            string partnerName = partnerFirstName + separator + partnerLastName;
            // isBusiness compares the lower-cased type with resource 2972; a false result sends
            // the contact down the partner branch or the plain-name branch.
            bool isBusiness = addressType.ToLower() == GetResourceString(2972);

            // Non-business with a partner first name: a contact without a display name gets the
            // partner's full name; one with only a last name, or a partner with a last name, gets
            // the display name joined to the partner's full name; otherwise a shared surname form
            // is used, e.g. first "Ann", last "Lee", partner "Bo" gives Ann + joiner + Bo +
            // separator + Lee.
            if( !string.IsNullOrEmpty(partnerFirstName) && !isBusiness )
            {
                if( string.IsNullOrEmpty(contact.ToString()) )
                    label += partnerName + Environment.NewLine;
                else
                {
                    string firstName = contact.FirstName ?? "";
                    string lastName = contact.LastName ?? "";
                    if( (firstName == "" && lastName != "") || partnerLastName != "" )
                        label += contact.ToString() + joiner + partnerFirstName + separator + partnerLastName + Environment.NewLine;
                    else
                        label += firstName + joiner + partnerFirstName + separator + lastName + Environment.NewLine;
                }
            }
            else if( isBusiness )
            {
                // Business labels put the company first and then the display name after a resource
                // prefix, each only when non-empty.
                if( !string.IsNullOrEmpty(company) )
                    label += company + Environment.NewLine;
                if( !string.IsNullOrEmpty(contact.ToString()) )
                    label += GetResourceString(3002) + contact.ToString() + Environment.NewLine;
            }
            else if( !string.IsNullOrEmpty(contact.ToString()) )
                label += contact.ToString() + Environment.NewLine;

            // Empty parts are skipped, so there are no blank lines. City and state end with the
            // separator rather than a newline, so city, state and zip share one line; e.g. city X,
            // state S, zip Z gives X sep S sep Z then a newline. Without a zip, the country
            // follows on that same line, and it never gets a trailing newline.
            if( !string.IsNullOrEmpty(address1) )
                label += address1 + Environment.NewLine;
            if( !string.IsNullOrEmpty(address2) )
                label += address2 + Environment.NewLine;
            if( !string.IsNullOrEmpty(address3) )
                label += address3 + Environment.NewLine;
            if( !string.IsNullOrEmpty(city) )
                label += city + separator;
            if( !string.IsNullOrEmpty(state) )
                label += state + separator;
            if( !string.IsNullOrEmpty(zipCode) )
                label += zipCode + Environment.NewLine;
            if( !string.IsNullOrEmpty(country) )
                label += country;
            // Both the label and the type used to build it are written, so the contact's address
            // type always names the row its label came from.
            _cfdAddressLabel.SetValue(contact, label);
            _cfdAddressType.SetValue(contact, addressType);
            contact.Update();
        }
        private void AddCommand(string commandName, string caption, Icon icon, bool hasSeparator, CommandHandler handler, int position)
        {
            // Any failure, such as a missing parent menu, is swallowed, so the command is silently
            // not added.
            try
            {
                // Removing first keeps a second logon from adding a duplicate button under the
                // same name.
                if( CommandExists(commandName) )
                    RemoveCommand(commandName);
                CommandBarControl parent = GetMenuControl(GetParentCommandName(commandName));
                // The button has no click handler of its own; RegisterCommand below binds the
                // handler to the command name the button carries.
                CommandBarButton button = new CommandBarButton(caption, caption, (EventHandler)null, commandName, (Image)null, (Image)null);
                button.DisplayStyle = CommandBarControl.ItemDisplayStyle.ImageAndText;
                if( icon != null )
                    button.Icon = icon;
                button.HasSeparator = hasSeparator;
                ActApp.RegisterCommand(commandName, handler, RegisterType.Default);
                parent.AddSubItem(button, position);
            }
            catch
            {}
        }
        private bool CommandExists(string commandName)
        {
            return GetMenuControl(commandName) != null;
        }
        private string GetParentCommandName(string commandName)
        {
            // Returns the text before the last occurrence of the resource separator; a name
            // without it makes LastIndexOf return -1 and Substring throw, which AddCommand
            // catches.
            return commandName.Substring(0, commandName.LastIndexOf(GetResourceString(3052)));
        }
        private void RemoveCommand(string commandName)
        {
            // The handler is revoked before the button is removed from its parent's sub-items.
            ActApp.RevokeCommand(commandName);
            CommandBarControl control = GetMenuControl(commandName);
            GetMenuControl(GetParentCommandName(commandName)).RemoveSubItem(control);
        }
        private CommandBarControl GetMenuControl(string name)
        {
            // Looks up a control by name inside the command bar named by resource 3018;
            // CommandExists treats a null result as absent.
            return ActApp.Explorer.CommandBarCollection[GetResourceString(3018)].ControlCollection[name];
        }
        private void ActApp_OnCurrentContactChanged(object sender, EventArgs e)
        {
            // Reloading on every switch lets preferences saved through OnSave take effect from the
            // next contact change.
            LoadConfiguration();
            // The contact that was current stops being tracked.
            if( _lastCurrentContact != null )
                _lastCurrentContact.Fields.FieldChanged -= new MutableEntity.FieldCollection.FieldChangedHandler( AddressTable_FieldChanged );
            _lastCurrentContact = ActApp.ApplicationState.CurrentContact;
            if( !_contactHandlerInitialized )
            {
                _lastCurrentContact = ActApp.ActFramework.CurrentUser.Contact;
                _contactHandlerInitialized = true;
            }
            // Removing before adding keeps the handler attached once even when the new contact is
            // the same object that was tracked before.
            _lastCurrentContact.Fields.FieldChanged -= new MutableEntity.FieldCollection.FieldChangedHandler( AddressTable_FieldChanged );
            _lastCurrentContact.Fields.FieldChanged += new MutableEntity.FieldCollection.FieldChangedHandler( AddressTable_FieldChanged );
        }
        private void LoadConfiguration()
        {
            try
            {
                // The stored object is cast to ConfigurationItem; a null result falls back to a
                // default item, and an exception leaves the previous item in place.
                _configItem = (ConfigurationItem)_configStore.ks();
                if( _configItem == null)
                    _configItem = new ConfigurationItem();
            }
            catch
            {}
        }

        private void AddressTable_FieldChanged (string fieldName)
        {
            try
            {
                // Writes made by the batch commands and by this handler's own sync fire
                // FieldChanged too; the flag only covers the batch case.
                if( _batchRunning )
                    return;
                bool addressChanged = false;
                // Each qualified name has the form TABLE, separator, COLUMN in upper case,
                // matching the upper-cased fieldName compared below.
                string partnerFirstNameField = GetQualifiedName(_cfdPartnerFirstName);
                string partnerLastNameField = GetQualifiedName(_cfdPartnerLastName);
                string addressTypeField = GetQualifiedName(_cfdAddressType);
                string labelSourceField = GetQualifiedName(_cfdLabelSourceField);
                if( _lastCurrentContact == null )
                    return;
                string upperName = fieldName.ToUpper();
                string nameField = GetResourceString(3064);
                // Name and partner edits refresh the salutation even when no address field
                // changed.
                if( upperName == nameField || upperName == partnerFirstNameField || upperName == partnerLastNameField )
                    UpdateSalutation(_lastCurrentContact);
                if( IsAddressField(upperName) || upperName == nameField || upperName == labelSourceField
                    || upperName == partnerFirstNameField || upperName == partnerLastNameField || upperName == addressTypeField )
                {
                    // Flags are cleared, then each sync re-flags rows of the configured kind; for
                    // a contact that already has a type, MarkLabelEntity below clears them again
                    // and flags only the first row of that type, so the contact's own type wins
                    // over the preference.
                    ClearLabelFlags(_lastCurrentContact);
                    addressChanged = true;
                    CustomEntityList<ActCustomEntity> entities = GetBusinessAddresses(_lastCurrentContact);
                    SyncBusinessAddresses(entities, _lastCurrentContact, _configItem.UseBusinessAddress, _configItem.UseHomeAddress);
                    entities = GetHomeAddresses(_lastCurrentContact);
                    SyncHomeAddresses(entities, _lastCurrentContact, _configItem.UseBusinessAddress, _configItem.UseHomeAddress);
                }
                if( !addressChanged )
                    return;
                string addressType = GetFieldText(_lastCurrentContact, _cfdAddressType);
                // An empty type is filled from the preference; when UseBusinessAddress is false
                // the home type is used, even if UseHomeAddress is false too. The flags set by the
                // sync are kept in this branch.
                if( string.IsNullOrEmpty(addressType) )
                {
                    if( _configItem.UseBusinessAddress )
                    {
                        _cfdAddressType.SetValue(_lastCurrentContact, GetResourceString(2934));
                        addressType = GetResourceString(2934);
                    }
                    else
                    {
                        _cfdAddressType.SetValue(_lastCurrentContact, GetResourceString(2954));
                        addressType = GetResourceString(2954);
                    }
                    // The type is saved at once, so the UpdateAddressLabel call below queries rows
                    // of a stored type.
                    _lastCurrentContact.Update();
                }
                else
                    MarkLabelEntity(_lastCurrentContact, addressType);
                if( _configItem.UpdateLabelAutomatically )
                    UpdateAddressLabel(addressType, _lastCurrentContact);
                // The lock is set only after the label has already been rebuilt above (when that is
                // automatic), so this change's label is still written. Later automatic rebuilds
                // skip this contact once its address type differs from the configured preference.
                if( upperName == addressTypeField )
                {
                    string preferredType;
                    if( _configItem.UseBusinessAddress )
                        preferredType = GetResourceString(2972);
                    else
                        preferredType = GetResourceString(3108);
                    // Example: the preference is business and the user changes the type to home,
                    // so the lock is set. AddressTable_FieldChanged sets the lock, but no method
                    // here clears it.
                    if( addressType.ToLower() != preferredType )
                        _cfdLabelLocked.SetValue(_lastCurrentContact, true);
                }
            }
            catch(Exception ex)
            {
                // Exceptions anywhere in the handler surface only through Alert, so with
                // _showAlerts false they vanish.
                Alert(ex.ToString());
            }
        }
        private bool IsAddressField(string upperName)
        {
            for (int i = 0; i < AddressFieldIds.Length; i++)
            {
                // Plain case-sensitive equality: a resource string with any lower-case letter can
                // never equal the upper-cased name.
                if ( upperName == GetResourceString(AddressFieldIds[i]) )
                    return true;
            }
            return false;
        }
        private static string GetQualifiedName(ContactFieldDescriptor descriptor)
        {
            // A null descriptor throws here, which AddressTable_FieldChanged catches and passes to
            // Alert.
            return descriptor.TableName.ToUpper() + GetResourceString(3058) + descriptor.ColumnName.ToUpper();
        }
        private void MarkLabelEntity(Contact contact, string addressType)
        {
            // Clears every flag first, so when no row has the given type the contact ends up with
            // no flagged row at all.
            ClearLabelFlags(contact);
            CustomEntityList<ActCustomEntity> entities = _cesm.GetCustomSubEntities(contact, new SortCriteria[0], new IFilterCriteria[] { new ComparisonFilterCriteria(_fdAddressType, ComparisonFilterCriteria.Operation.Equals, addressType) });
            if( entities == null || entities.Count == 0 )
                return;
            CustomSubEntity entity = entities[0];
            // Rewriting the type on a row already filtered by it leaves it unchanged; only the
            // first matching row gets the label flag, and other rows of that type stay unflagged.
            _fdAddressType.SetValue(entity, addressType);
            _fdUseForLabel.SetValue(entity, true);
            entity.Update();
        }
        private void UpdateSalutation(Contact contact)
        {
            // A locked salutation is left untouched, and no Update is made.
            if( (bool)_cfdSalutationLocked.GetValue(contact) )
                return;
            string partnerFirstName = GetFieldText(contact, _cfdPartnerFirstName);
            string salutation;
            // The checks are for null, not empty: the first name wins, then the last name, then
            // the partner's first name alone. E.g. first "Ann" with partner "Bo" gives Ann +
            // joiner + Bo. With both names null and no partner, an empty salutation is written.
            if( contact.FirstName != null )
            {
                if( partnerFirstName != "" )
                    salutation = contact.FirstName + GetResourceString(2992) + partnerFirstName;
                else
                    salutation = contact.FirstName;
            }
            else if( contact.LastName != null )
            {
                if( partnerFirstName != "" )
                    salutation = contact.LastName + GetResourceString(2992) + partnerFirstName;
                else
                    salutation = contact.LastName;
            }
            else
                salutation = partnerFirstName;
            _cfdSalutation.SetValue(contact, salutation);
            contact.Update();
        }
        private void ClearLabelFlags(Contact contact)
        {
            try
            {
                // Finds every row flagged true and unflags and saves each one; a failed query or
                // save is swallowed, leaving the remaining flags as they were.
                CustomEntityList<ActCustomEntity> entities = _cesm.GetCustomSubEntities(contact, new SortCriteria[0], new IFilterCriteria[] { new ComparisonFilterCriteria(_fdUseForLabel, ComparisonFilterCriteria.Operation.Equals, true) });
                if( entities != null )
                {
                    foreach( ActCustomEntity entity in entities )
                    {
                        _fdUseForLabel.SetValue(entity, false);
                        entity.Update();
                    }
                }
            }
            catch
            {}
        }
        private void SyncHomeAddresses(CustomEntityList<ActCustomEntity> entities, Contact contact, bool useBusinessAddress, bool useHomeAddress)
        {
            // Each existing home row is overwritten with the contact's home fields, so several
            // home rows end up holding the same address.
            if( entities != null && entities.Count > 0 )
            {
                foreach( CustomEntity entity in entities )
                    CopyHomeAddress(entity, contact, useBusinessAddress, useHomeAddress);
            }
            else
            {
                // A new contact is saved before the new row is linked to it through SetContacts.
                if( contact.IsNew )
                    contact.Update();
                // A row is created even when every home field is empty, so each call leaves at
                // least one home row for the contact.
                ActCustomEntity entity = _cesm.CreateCustomEntity();
                ContactList contacts = ActApp.ActFramework.Contacts.GetContactAsContactList(contact);
                entity.SetContacts(contacts);
                // The flag is set before CopyHomeAddress, whose final Update saves it together
                // with the copied fields.
                _fdIsHomeAddress.SetValue(entity, true);
                CopyHomeAddress(entity, contact, useBusinessAddress, useHomeAddress);
            }
        }
        private void SyncBusinessAddresses(CustomEntityList<ActCustomEntity> entities, Contact contact, bool useBusinessAddress, bool useHomeAddress)
        {
            // Mirrors SyncHomeAddresses for business rows: existing ones are overwritten, and one
            // is created when none exist.
            if( entities != null && entities.Count > 0 )
            {
                foreach( CustomEntity entity in entities )
                    CopyBusinessAddress(entity, contact, useBusinessAddress, useHomeAddress);
            }
            else
            {
                if( contact.IsNew )
                    contact.Update();
                ActCustomEntity entity = _cesm.CreateCustomEntity();
                entity.SetContacts(ActApp.ActFramework.Contacts.GetContactAsContactList(contact));
                _fdIsBusinessAddress.SetValue(entity, true);
                CopyBusinessAddress(entity, contact, useBusinessAddress, useHomeAddress);
            }
        }
        private void CopyBusinessAddress(CustomEntity entity, Contact contact, bool useBusinessAddress, bool useHomeAddress)
        {
            // GetFieldText turns a null or unreadable contact value into an empty string, so an
            // empty field clears the row's stored value.
            _fdAddress1.SetValue(entity, GetFieldText(contact, _cfdBusinessAddress1));
            _fdAddress2.SetValue(entity, GetFieldText(contact, _cfdBusinessAddress2));
            _fdAddress3.SetValue(entity, GetFieldText(contact, _cfdBusinessAddress3));
            _fdCity.SetValue(entity, GetFieldText(contact, _cfdBusinessCity));
            _fdCountry.SetValue(entity, GetFieldText(contact, _cfdBusinessCountry));
            _fdState.SetValue(entity, GetFieldText(contact, _cfdBusinessState));
            _fdZipCode.SetValue(entity, GetFieldText(contact, _cfdBusinessZipCode));
            _fdAddressType.SetValue(entity, GetResourceString(2934));
            // When business is preferred this row is flagged and every home row is unflagged and
            // saved; otherwise this row's flag is left as it was.
            if( useBusinessAddress )
            {
                _fdUseForLabel.SetValue(entity, true);
                CustomEntityList<ActCustomEntity> homeEntities = GetHomeAddresses(contact);
                if( homeEntities != null )
                {
                    foreach( ActCustomEntity homeEntity in homeEntities )
                    {
                        _fdUseForLabel.SetValue(homeEntity, false);
                        homeEntity.Update();
                    }
                }
            }
            // Saves this row last, after the home rows have been unflagged.
            entity.Update();
        }
        private void CopyHomeAddress(CustomEntity entity, Contact contact, bool useBusinessAddress, bool useHomeAddress)
        {
            _fdAddress1.SetValue(entity, GetFieldText(contact, _cfdHomeAddress1));
            _fdAddress2.SetValue(entity, GetFieldText(contact, _cfdHomeAddress2));
            _fdAddress3.SetValue(entity, GetFieldText(contact, _cfdHomeAddress3));
            _fdCity.SetValue(entity, GetFieldText(contact, _cfdHomeCity));
            _fdCountry.SetValue(entity, GetFieldText(contact, _cfdHomeCountry));
            _fdState.SetValue(entity, GetFieldText(contact, _cfdHomeState));
            _fdZipCode.SetValue(entity, GetFieldText(contact, _cfdHomeZipCode));
            _fdAddressType.SetValue(entity, GetResourceString(2954));
            // Mirror of the business case: when home is preferred this row is flagged and every
            // business row is unflagged and saved.
            if( useHomeAddress )
            {
                _fdUseForLabel.SetValue(entity, true);
                CustomEntityList<ActCustomEntity> businessEntities = GetBusinessAddresses(contact);
                if( businessEntities != null )
                {
                    foreach( ActCustomEntity businessEntity in businessEntities )
                    {
                        _fdUseForLabel.SetValue(businessEntity, false);
                        businessEntity.Update();
                    }
                }
            }
            entity.Update();
        }
        private CustomEntityList<ActCustomEntity> GetBusinessAddresses(Contact contact)
        {
            // Unlike GetHomeAddresses, a failing query here propagates its exception to the
            // caller.
            return _cesm.GetCustomSubEntities(contact, new SortCriteria[0], new IFilterCriteria[] { new ComparisonFilterCriteria(_fdAddressType, ComparisonFilterCriteria.Operation.Equals, GetResourceString(2934)) });
        }
        private CustomEntityList<ActCustomEntity> GetHomeAddresses(Contact contact)
        {
            // On failure this returns null, which SyncHomeAddresses treats the same as having no
            // home rows.
            CustomEntityList<ActCustomEntity> entities = null;
            try
            {
                entities = _cesm.GetCustomSubEntities(contact, new SortCriteria[0], new IFilterCriteria[] { new ComparisonFilterCriteria(_fdAddressType, ComparisonFilterCriteria.Operation.Equals, GetResourceString(2954)) });
            }
            catch
            {}
            return entities;
        }
        /// <summary>
        /// Takes both contact and row descriptors; a null value gives "", and any exception,
        /// including from a null descriptor, also gives "" rather than throwing.
        /// </summary>
        private string GetFieldText(Entity entity, MutableEntityFieldDescriptor descriptor)
        {
            try
            {
                object value = descriptor.GetValue(entity);
                if (value == null)
                    return "";
                return value.ToString();
            }
            catch( Exception )
            {
                return "";
            }
        }
        #endregion

        #region helper methods...
        public void Alert(string msg)
        {
            // Shows the message only while _showAlerts is true.
            if( _showAlerts )
                MessageBox.Show(msg);
        }
        private static string GetResourceString(int id)
        {
            // Static so the static GetQualifiedName can use it; every field name, menu text and
            // message in the class comes through here by numeric id.
            return (string)StringResources.pf(id);
        }
        private void InitializeCustomEntityDescriptor()
        {
            // The table is looked up by the display name read in the constructor; a null from
            // either lookup leaves _customTableAvailable false, and OnActLogon then skips commands
            // and tracking.
            _ced = (CustomEntityDescriptor)(((CustomEntityManager)(ActApp.ActFramework.CustomEntities)).GetEntityDescriptor(_CEDStandarDescriptor));
            if( _ced == null)
            {
                _customTableAvailable = false;
                return;
            }
            _cesm = ((CustomEntityManager)(ActApp.ActFramework.CustomEntities)).GetSubEntityManager<ActCustomEntity>(_ced);
            if(_cesm == null)
                _customTableAvailable = false;
            else
                _customTableAvailable = true;
        }
        private ContactFieldDescriptor GetContactFieldByColumn( int id )
        {
            // Resolves a contact field from the column resource string, passing true as the
            // framework's second argument.
            return ActApp.ActFramework.Contacts.GetContactFieldDescriptor(GetResourceString(id), true);
        }
        private ContactFieldDescriptor GetContactFieldDescriptor( string d )
        {
            ContactFieldDescriptor[] cfds = (ContactFieldDescriptor[]) ActApp.ActFramework.Contacts.GetContactFieldDescriptors();
            for (int i = 0; i < cfds.Length; i++)
            {
                ContactFieldDescriptor cfd = cfds[i];
                // Case-insensitive linear match; the first field with that display name wins, and
                // no match returns null.
                if ( cfd.DisplayName.ToLower().Equals( d.ToLower() ) )
                {
                    return cfd;
                }
            }
            return null;
        }
        private MutableEntityFieldDescriptor GetMutableEntityFieldDescriptor( string d )
        {
            // Without the sub-entity manager every row descriptor resolves to null, and later
            // reads through GetFieldText then give "".
            if ( _cesm == null )
                return null;
            MutableEntityFieldDescriptor[] cfds = (MutableEntityFieldDescriptor[]) _cesm.GetCustomEntityFieldDescriptors();
            for (int i = 0; i < cfds.Length; i++)
            {
                MutableEntityFieldDescriptor cfd = cfds[i];
                if ( cfd.DisplayName.ToLower().Equals( d.ToLower() ) )
                {
                    return cfd;
                }
            }
            return null;
        }
        #endregion
        #region Properties - Administrators only
        /// <summary>
        /// Assigned from outside; nothing in this class sets it, yet every method reaches the
        /// framework through it.
        /// </summary>
        public ActApplication ActApp
        {
            get { return _application; }
            set { _application = value; }
        }
        public string Name
        {
            get { return GetResourceString(3120); }
        }
        public string Description
        {
            get { return GetResourceString(3174); }
        }
        public string Author
        {
            get { return GetResourceString(3324); }
        }
        public string Version
        {
            get { return GetResourceString(3352); }
        }
        /// <summary>
        /// This method returns the preferences control shared by the plugin implementation.
        /// If the user is not an administrator, this returns null.
        /// </summary>
        public UserControl  ConfigurationInterface
        {
            get
            {
	            // Always the same control instance, so the values set in OnActLogon and the user's
	            // edits are what OnSave reads.
	            if ( IsAdministrator() )
	            {
	            	return _ucPrefs;
	            }
	            return null;
            }
        }

        public bool IsAdministrator()
        {
            // Get the instance of the framework, The Current use and the Users Role,
            //      and then check to see if the users role is the System Manager' Role (Admin Role)
            return (((ActApp.ActFramework.CurrentUser.Role.RoleID == ActApp.ActFramework.Roles.Role_Administrator.RoleID)  ));
        }
        /// <summary>
        /// For a non-administrator, or when storing throws, this returns false.
        /// </summary>
        public bool OnSave()
        {
            try
            {
                if( IsAdministrator() )
                {
                    // Copies the control's state into the current item and stores it; the
                    // handler's next LoadConfiguration call picks up the stored values.
                    _configItem.UpdateLabelAutomatically = _ucPrefs.ckbUpdateAddressLabelAutomatically.Checked;
                    _configItem.UseBusinessAddress = _ucPrefs.rbBusinessAddress.Checked;
                    _configItem.UseHomeAddress = _ucPrefs.rbHomeAddress.Checked;
                    _configStore.kt(_configItem);
                }
                else
                    return false;
            }
            catch
            {
                return false;
            }
            return true;
        }
        public void Dispose()
        {
            // Handlers on the application and the tracked contact go with the plugin.
            ActApp.CurrentContactChanged -= new EventHandler( ActApp_OnCurrentContactChanged );
            // Removal works with a new delegate instance because C# delegates compare equal by
            // target and method.
            if( _lastCurrentContact != null )
                _lastCurrentContact.Fields.FieldChanged -= new MutableEntity.FieldCollection.FieldChangedHandler( AddressTable_FieldChanged );
        }
        #endregion
        #region Act! plugin interface methods - Not implemented
        /// <summary>
        /// Left empty: the menu commands are added in OnActLogon instead.
        /// </summary>
        public void InitializeUI()
        {}
        #endregion
    }
}
