/*
 * Adds a form button that records a history entry of the "Insurance" type on the current contact,
 * carrying the text of the contact field whose display name is "Insurance". The field descriptor
 * is looked up once in OnCreateControl and kept for every later click. Each click sends Ctrl+S,
 * reads the field, creates the history type with two subtypes if none named "Insurance" exists,
 * inserts the history and updates the contact. Failures are shown in message boxes, except that a
 * click-level error is reported only when the field was found.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Histories;
using Act.Framework.Contacts;
using Act.Framework.Activities;
using Act.UI;
using Act.Shared.ComponentModel;
using Resources;


namespace NorvoVo.Controls
{
	[Act.Shared.ComponentModel.CustomControl(true)]
	public class NorvoVoInsertHistoryButton : Button
	{
		
		#region Constructor

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public NorvoVoInsertHistoryButton()
		{
			// Text
			this.Text = "Insert History";
		}
		
		#endregion
		
		#region OnCreateControl

        /// <summary>
        /// Set once when the control is created; stays null if no contact field has the display
        /// name "Insurance".
        /// </summary>
        private ContactFieldDescriptor contactFieldDescriptor;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
protected override void OnCreateControl()
		{
			this.contactFieldDescriptor = this.GetContactFieldDescriptor("Insurance");
		}

        /// <summary>
        /// Linear search over every contact field descriptor, comparing lowercase copies of the
        /// display names; the first match wins, so among duplicate names only the earliest is
        /// returned.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private ContactFieldDescriptor GetContactFieldDescriptor(string displayName)
        {
            // Get all descriptors
            ContactFieldDescriptor[] contactFieldDescriptors = ActApplication.Instance.ActFramework.Contacts.GetContactFieldDescriptors();

            // Step through the descriptors, look for matching field
            for (int i = 0; i < contactFieldDescriptors.Length; i++)
            {
                // Matching display name found, return pointer to field descriptor
                if (contactFieldDescriptors[i].DisplayName.ToLower() == displayName.ToLower())
                {
                    return contactFieldDescriptors[i];
                }
            }

            // Match at given field path not found, return null
            return null;
        }
		
		#endregion
		
		#region OnClick

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
protected override void OnClick(EventArgs e)
		{
            try
            {
                // Sends Ctrl+S to the active window and blocks until it is processed, before the
                // current contact is read.
                System.Windows.Forms.SendKeys.SendWait("^s");
                Contact contact = ActApplication.Instance.ApplicationState.CurrentContact;
                // With no current contact nothing is inserted, but the base click still runs.
                if (contact != null)
                {
                    string policy = this.GetPolicy(this.contactFieldDescriptor, contact);
                    this.InsertHistory(contact, policy);
                    contact.Update();
                }
            }
            catch (Exception ex)
            {
                // A null descriptor makes GetPolicy throw, and that case ends here with no message
                // shown.
                if (this.contactFieldDescriptor != null)
                {
                    MessageBox.Show("Exception when Inserting History (a) " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // Runs after the try/catch, so Click subscribers are raised whether or not the insert
            // succeeded.
            base.OnClick(e);
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private string GetPolicy(ContactFieldDescriptor contactFieldDescriptor, Contact contact)
        {
            object value = contactFieldDescriptor.GetValue(contact);
            // A null field value yields "" so the history is still created, with empty text.
            if (value != null)
            {
                return value.ToString();
            }
            else
            {
                return "";
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private void InsertHistory(Contact contact, string policy)
        {
            // Get the History Type (the Insurance system)
            HistoryType historyType = ActApplication.Instance.ActFramework.Histories.GetHistoryType("Insurance");

            // The History Type doesn't already exist
            if (historyType == null)
            {
                // Creates one custom activity type "Insurance" holding two history subtypes, one
                // cleared daily and one monthly, then looks the type up again by name.
                try
                {
                    // Create the History Type
                    BareCustomHistoryType activityTypeA = new BareCustomHistoryType("Insurance", "", HistoryClearType.CreationDateDaily, true);
                    BareCustomHistoryType activityTypeB = new BareCustomHistoryType("Policy Events", "", HistoryClearType.CreationDateMonthly, false);

                    ActApplication.Instance.ActFramework.Activities.InsertCustomActivityType("Insurance", "", StringResources.GetBitmap(), true, new BareCustomHistoryType[] { activityTypeA, activityTypeB });
                    
                    // Get the History Type again, just created
                    historyType = ActApplication.Instance.ActFramework.Histories.GetHistoryType("Insurance");
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Exception when inserting new History Type [Insurance] " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Returning skips the history insert, but OnClick still calls
                    // contact.Update().
                    return;
                }
            }

            // The History Type already exists
            try
            {
                // Insert the history
                ActApplication.Instance.ActFramework.Histories.CreateHistory(contact, Guid.Empty, historyType, false, DateTime.Now, DateTime.Now, "Insurance", policy).Update();
            }
            catch (Exception ex)
            {
                // The history uses DateTime.Now for both times and the field text as its last
                // argument; a failure is shown here and swallowed, so OnClick still updates the
                // contact.
                MessageBox.Show("Exception when inserting new History [Insurance] " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
		#endregion
	}
}
