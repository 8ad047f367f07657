/*
 * Lets the user edit the list of note phrases held in a ConfigurationItem. The host passes the
 * configuration in with SetConfiguration before the control loads and reads it back with
 * GetConfiguration. Each add, edit or remove changes data.Notes in place, then rebuilds the list
 * box from it. Control names and captions come from GetResourceString.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace NorvoVo.QuickNotes
{
    public partial class ucQuickNotesConfig: UserControl
    {
        /// <summary>
        /// Shared by every handler. It stays null until SetConfiguration runs, so the host must set
        /// it before Load fires or any button is used.
        /// </summary>
        private ConfigurationItem data;
        private IContainer components;
        private GroupBox grpNotes;
        private ListBox lbDynaText;
        private Button btnAdd;
        private Button btnEdit;
        private Button btnRemove;
        private Label lblPhrase;
        private TextBox txPhrase;

        public ucQuickNotesConfig()
        {
            InitializeInstance(this);
            InitializeComponent();

        }

        private void ucQuickNotesConfig_Load(object sender, EventArgs e)
        {
            RefreshDataGrid();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Whitespace-only input is ignored, and the trimmed text becomes the note name. The
            // box is cleared only when the note is actually added, so a phrase that Contains
            // reports as present stays in the box.
            if (!(String.IsNullOrEmpty(txPhrase.Text.Trim())))
            {
                NoteItem item = new NoteItem(txPhrase.Text.Trim());
                item.NoteValues.Add(GetResourceString(1376));
                if (!(data.Notes.Contains(item)))
                {
                    data.Notes.Add(item);
                    RefreshDataGrid();
                    txPhrase.Text = "";
                }
            }

        }

        private void txPhrase_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                // Enter reuses the Add logic. That handler never reads its sender or arguments, so
                // passing null is harmless.
                btnAdd_Click(null, null);
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            // Rows are rebuilt in data.Notes order, so the selected index addresses the same note.
            // A value of -1 means nothing is selected.
            int i = lbDynaText.SelectedIndex;
            if (i >= 0)
            {
                NoteItem item = data.Notes[i];
                NoteValuesEditor frm = new NoteValuesEditor();
                frm.Redim(item);
                if (DialogResult.OK == frm.ShowDialog())
                {
                    // The editor's response replaces the note at the same position only on OK.
                    // Cancelling leaves the original note untouched.
                    data.Notes[i] = (NoteItem)frm.Response();
                    RefreshDataGrid();
                }
                frm.Dispose();
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            int i = lbDynaText.SelectedIndex;
            if (i >= 0)
            {
                if (DialogResult.Yes == MessageBox.Show("Are you really sure that you want to delete the note phrase \"" + data.Notes[i].Name + "\" ?", "Dyna-Text: Configuration", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    data.Notes.RemoveAt(i);
                    RefreshDataGrid();
                }
            }
        }

        /// <summary>
        /// Clearing and re-adding every note keeps row indices aligned with data.Notes. Each row
        /// shows the item's ToString text.
        /// </summary>
        private void RefreshDataGrid()
        {
            lbDynaText.Items.Clear();
            foreach (NoteItem item in data.Notes)
            {
                lbDynaText.Items.Add(item);
            }
        }

        internal ConfigurationItem GetConfiguration()
        {
            return data;
        }

        internal void SetConfiguration(ConfigurationItem loadConfigData)
        {
            data = loadConfigData;
        }

        private static string GetResourceString(int id)
        {
            return (string)e.ResourceLookup.sm(id);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while the child controls are configured, so it is computed once at
        /// the end.
        /// </summary>
        private void InitializeComponent()
        {
            grpNotes = new GroupBox();
            lbDynaText = new ListBox();
            btnAdd = new Button();
            btnEdit = new Button();
            btnRemove = new Button();
            lblPhrase = new Label();
            txPhrase = new TextBox();
            grpNotes.SuspendLayout();
            SuspendLayout();
            // grpNotes
            grpNotes.Controls.Add(lbDynaText);
            grpNotes.Location = new Point(6, 44);
            grpNotes.Name = GetResourceString(306);
            grpNotes.Size = new Size(393, 269);
            grpNotes.TabIndex = 1;
            grpNotes.TabStop = false;
            grpNotes.Text = GetResourceString(328);
            // lbDynaText
            lbDynaText.Cursor = Cursors.Hand;
            lbDynaText.Dock = DockStyle.Fill;
            lbDynaText.FormattingEnabled = true;
            lbDynaText.Location = new Point(3, 16);
            lbDynaText.Name = GetResourceString(1518);
            lbDynaText.Size = new Size(387, 250);
            lbDynaText.TabIndex = 0;
            // btnAdd
            btnAdd.Location = new Point(402, 10);
            btnAdd.Name = GetResourceString(1536);
            btnAdd.Size = new Size(75, 23);
            btnAdd.TabIndex = 2;
            btnAdd.Text = GetResourceString(1552);
            btnAdd.UseVisualStyleBackColor = true;
            btnAdd.Click += new EventHandler(btnAdd_Click);
            // btnEdit
            btnEdit.Location = new Point(405, 60);
            btnEdit.Name = GetResourceString(1564);
            btnEdit.Size = new Size(75, 23);
            btnEdit.TabIndex = 3;
            btnEdit.Text = GetResourceString(1582);
            btnEdit.UseVisualStyleBackColor = true;
            btnEdit.Click += new EventHandler(btnEdit_Click);
            // btnRemove
            btnRemove.Location = new Point(405, 89);
            btnRemove.Name = GetResourceString(1596);
            btnRemove.Size = new Size(75, 23);
            btnRemove.TabIndex = 4;
            btnRemove.Text = GetResourceString(1618);
            btnRemove.UseVisualStyleBackColor = true;
            btnRemove.Click += new EventHandler(btnRemove_Click);
            // lblPhrase
            lblPhrase.AutoSize = true;
            lblPhrase.Location = new Point(6, 15);
            lblPhrase.Name = GetResourceString(266);
            lblPhrase.Size = new Size(60, 13);
            lblPhrase.TabIndex = 5;
            lblPhrase.Text = GetResourceString(282);
            // txPhrase
            txPhrase.Location = new Point(72, 12);
            txPhrase.Name = GetResourceString(242);
            txPhrase.Size = new Size(324, 20);
            txPhrase.TabIndex = 6;
            txPhrase.KeyPress += new KeyPressEventHandler(txPhrase_KeyPress);
            // ucQuickNotesConfig
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(txPhrase);
            Controls.Add(lblPhrase);
            Controls.Add(btnRemove);
            Controls.Add(btnEdit);
            Controls.Add(btnAdd);
            Controls.Add(grpNotes);
            Name = GetResourceString(1636);
            Size = new Size(486, 324);
            Load += new EventHandler(ucQuickNotesConfig_Load);
            grpNotes.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
