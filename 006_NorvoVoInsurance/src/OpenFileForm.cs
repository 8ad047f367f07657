using System;
using System.IO;
using System.Windows.Forms;

namespace NorvoVo.Insurance
{
    /// <summary>
    /// Asks for the workbook to import. OK needs an existing file.
    /// </summary>
    public class OpenFileForm : Form
    {
        private TextBox tbPath;
        private Button btnBrowse;
        private Button btnOK;
        private Button btnCancel;

        public OpenFileForm()
        {
            InitializeComponent();
        }

        public string ImportPath
        {
            get { return tbPath.Text.Trim(); }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Excel workbooks|*.xlsx;*.xls|All files|*.*" })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                    tbPath.Text = dialog.FileName;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // An empty or wrong path keeps the form open.
            if (!File.Exists(ImportPath))
            {
                MessageBox.Show("Choose an existing workbook to import.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.tbPath = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.tbPath.Location = new System.Drawing.Point(12, 14);
            this.tbPath.Name = "tbPath";
            this.tbPath.Size = new System.Drawing.Size(330, 20);
            this.btnBrowse.Location = new System.Drawing.Point(348, 12);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            this.btnOK.Location = new System.Drawing.Point(267, 48);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(348, 48);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(435, 83);
            this.Controls.Add(this.tbPath);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OpenFileForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import from Excel";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
