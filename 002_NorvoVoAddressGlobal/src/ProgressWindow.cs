using System.Windows.Forms;

namespace NorvoVo.AddressGlobal
{
    /// <summary>
    /// Shows which contact a batch update has reached.
    /// </summary>
    public class ProgressWindow : Form
    {
        public ProgressBar progressBar1;
        public Label lblContact;

        public ProgressWindow()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblContact = new System.Windows.Forms.Label();
            this.SuspendLayout();
            this.progressBar1.Location = new System.Drawing.Point(12, 37);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(360, 23);
            this.lblContact.Location = new System.Drawing.Point(12, 12);
            this.lblContact.Name = "lblContact";
            this.lblContact.Size = new System.Drawing.Size(360, 17);
            this.ClientSize = new System.Drawing.Size(384, 72);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lblContact);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Progress";
            this.ResumeLayout(false);
        }
    }
}
