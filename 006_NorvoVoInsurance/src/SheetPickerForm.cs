using System;
using System.Windows.Forms;

namespace NorvoVo.Insurance
{
    /// <summary>
    /// Asks which sheet of the workbook to import; the first is chosen until another is.
    /// </summary>
    public class SheetPickerForm : Form
    {
        public ListBox lbSheets;
        private Button btnOK;
        private Button btnCancel;

        public SheetPickerForm()
        {
            InitializeComponent();
        }

        private void SheetPickerForm_Load(object sender, EventArgs e)
        {
            if (lbSheets.Items.Count > 0)
                lbSheets.SelectedIndex = 0;
        }

        private void InitializeComponent()
        {
            this.lbSheets = new System.Windows.Forms.ListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lbSheets.Location = new System.Drawing.Point(12, 12);
            this.lbSheets.Name = "lbSheets";
            this.lbSheets.Size = new System.Drawing.Size(240, 160);
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(96, 180);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(177, 180);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(264, 215);
            this.Controls.Add(this.lbSheets);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SheetPickerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Choose a sheet";
            this.Load += new System.EventHandler(this.SheetPickerForm_Load);
            this.ResumeLayout(false);
        }
    }
}
