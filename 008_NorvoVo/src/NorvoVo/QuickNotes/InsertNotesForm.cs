using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Storage;

namespace NorvoVo.QuickNotes
{
    /// <summary>
    /// Lists a template's lines to be checked; OK gives the checked lines, in their order, to
    /// insert.
    /// </summary>
    public class InsertNotesForm : Form
    {
        private CheckedListBox clbNotes;
        private Button btnOK;
        private Button btnCancel;

        public InsertNotesForm()
        {
            InitializeComponent();
        }

        public List<string> NoteValues { get; set; }

        internal ConfigurationStore noteStore { get; set; }

        private void InsertNotesForm_Load(object sender, EventArgs e)
        {
            clbNotes.Items.AddRange(NoteValues.ToArray());
        }

        /// <summary>The checked lines, one per line.</summary>
        public object BuildCheckedNotesText()
        {
            return string.Join(Environment.NewLine, clbNotes.CheckedItems.Cast<string>());
        }

        private void InitializeComponent()
        {
            this.clbNotes = new System.Windows.Forms.CheckedListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.clbNotes.CheckOnClick = true;
            this.clbNotes.Location = new System.Drawing.Point(12, 12);
            this.clbNotes.Name = "clbNotes";
            this.clbNotes.Size = new System.Drawing.Size(360, 184);
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(216, 204);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "Insert";
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(297, 204);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 239);
            this.Controls.Add(this.clbNotes);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InsertNotesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Quick Notes";
            this.Load += new System.EventHandler(this.InsertNotesForm_Load);
            this.ResumeLayout(false);
        }
    }
}
