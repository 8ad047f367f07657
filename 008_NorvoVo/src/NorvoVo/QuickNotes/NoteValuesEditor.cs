using System;
using System.Linq;
using System.Windows.Forms;

namespace NorvoVo.QuickNotes
{
    /// <summary>
    /// Edits a template's name and its lines, one per line.
    /// </summary>
    public class NoteValuesEditor : Form
    {
        private TextBox tbName;
        private TextBox tbValues;
        private Button btnOK;
        private Button btnCancel;

        public NoteValuesEditor()
        {
            InitializeComponent();
        }

        /// <summary>Fills the editor with the template.</summary>
        public void Redim(NoteItem item)
        {
            tbName.Text = item.Name;
            tbValues.Lines = item.NoteValues.ToArray();
        }

        /// <summary>The edited template; empty lines are left out.</summary>
        public object Response()
        {
            NoteItem item = new NoteItem(tbName.Text.Trim());
            item.NoteValues.AddRange(tbValues.Lines.Where(l => l.Trim() != ""));
            return item;
        }

        private void InitializeComponent()
        {
            this.tbName = new System.Windows.Forms.TextBox();
            this.tbValues = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.tbName.Location = new System.Drawing.Point(12, 12);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(360, 20);
            this.tbValues.AcceptsReturn = true;
            this.tbValues.Location = new System.Drawing.Point(12, 40);
            this.tbValues.Multiline = true;
            this.tbValues.Name = "tbValues";
            this.tbValues.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbValues.Size = new System.Drawing.Size(360, 160);
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(216, 208);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(297, 208);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 243);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.tbValues);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NoteValuesEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Note";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
