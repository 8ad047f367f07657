/*
 * A button that clears one contact field on the application's current contact and saves the change
 * when clicked. The field is looked up once, when the control is created, by matching its display
 * name against a resource string.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Act.Framework.Contacts;
using Act.Shared.ComponentModel;
using Act.UI;

namespace NorvoVo.Controls
{
	/// <summary>
	/// Button control for clearing the whiteboard field of the current contact.
	/// </summary>
	[CustomControl(true)]
	public class NorvoVoWhiteboardClearButton : Button
	{
		/// <summary>
		/// Initialises a new instance of the <see cref="NorvoVoWhiteboardClearButton"/> class.
		/// </summary>
		public NorvoVoWhiteboardClearButton()
		{
			Text = GetResourceString(2180);
		}

		private ContactFieldDescriptor _fieldDescriptor;

		/// <inheritdoc />
		protected override void OnCreateControl()
		{
			_fieldDescriptor = GetFieldDescriptor(GetResourceString(1156));
		}

		private static ContactFieldDescriptor GetFieldDescriptor(string fieldDisplayName)
		{
			foreach (var field in ActApplication.Instance.ActFramework.Contacts.GetContactFieldDescriptors())
			{
				// Both names are lowercased so the match ignores case, and the first matching
				// field is returned.
				if (field.DisplayName.ToLower() == fieldDisplayName.ToLower())
					return field;
			}

			// Null when no display name matches; OnClick then throws inside its try block.
			return null;
		}

		private static string GetResourceString(int id)
		{
			return (string)d.ResourceStrings.nt(id);
		}

		/// <inheritdoc />
		protected override void OnClick(EventArgs e)
		{
			try
			{
				var contact = ActApplication.Instance.ApplicationState.CurrentContact;

				// Setting an empty string clears the field, and Update then saves the contact.
				_fieldDescriptor.SetValue(contact, "");

				contact.Update();
			}
			catch (Exception ex)
			{
				// The error box is shown only when a descriptor was found, so a failure caused by
				// an unmatched field passes without any message.
				if (_fieldDescriptor != null)
					MessageBox.Show(GetResourceString(2216) + ex.Message, GetResourceString(1314), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
