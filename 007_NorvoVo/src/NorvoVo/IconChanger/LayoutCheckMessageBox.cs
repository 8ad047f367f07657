using System.Windows.Forms;

namespace NorvoVo.IconChanger
{
    /// <summary>
    /// Asks whether to switch layouts; Yes switches. The user may ask not to be asked again.
    /// </summary>
    public class LayoutCheckMessageBox : Form
    {
        private Label lblMessage;
        private CheckBox ckbNeverAskAgain;
        private Button btnYes;
        private Button btnNo;

        public LayoutCheckMessageBox()
        {
            InitializeComponent();
        }

        public bool GetNeverAskAgain
        {
            get { return ckbNeverAskAgain.Checked; }
        }

        public void SetMessage(string message)
        {
            lblMessage.Text = message + " Switch to the service layout?";
        }

        private void InitializeComponent()
        {
            this.lblMessage = new System.Windows.Forms.Label();
            this.ckbNeverAskAgain = new System.Windows.Forms.CheckBox();
            this.btnYes = new System.Windows.Forms.Button();
            this.btnNo = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lblMessage.Location = new System.Drawing.Point(12, 12);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(330, 40);
            this.ckbNeverAskAgain.AutoSize = true;
            this.ckbNeverAskAgain.Location = new System.Drawing.Point(12, 60);
            this.ckbNeverAskAgain.Name = "ckbNeverAskAgain";
            this.ckbNeverAskAgain.Text = "Never ask again";
            this.btnYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnYes.Location = new System.Drawing.Point(186, 88);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new System.Drawing.Size(75, 23);
            this.btnYes.Text = "Yes";
            this.btnNo.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnNo.Location = new System.Drawing.Point(267, 88);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new System.Drawing.Size(75, 23);
            this.btnNo.Text = "No";
            this.AcceptButton = this.btnYes;
            this.CancelButton = this.btnNo;
            this.ClientSize = new System.Drawing.Size(354, 123);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.ckbNeverAskAgain);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.btnNo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LayoutCheckMessageBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Layout Manager";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
