using System.Windows.Forms;

namespace NorvoVo.AddressGlobal
{
    /// <summary>
    /// Asks which address the labels are built from. OK closes with Yes.
    /// </summary>
    public class AddressTypeSelectorForm : Form
    {
        public RadioButton rbBusiness;
        public RadioButton rbHome;
        private Button btnOK;
        private Button btnCancel;

        public AddressTypeSelectorForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.rbBusiness = new System.Windows.Forms.RadioButton();
            this.rbHome = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.rbBusiness.AutoSize = true;
            this.rbBusiness.Checked = true;
            this.rbBusiness.Location = new System.Drawing.Point(16, 14);
            this.rbBusiness.Name = "rbBusiness";
            this.rbBusiness.Text = "Business address";
            this.rbHome.AutoSize = true;
            this.rbHome.Location = new System.Drawing.Point(16, 40);
            this.rbHome.Name = "rbHome";
            this.rbHome.Text = "Home address";
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnOK.Location = new System.Drawing.Point(96, 72);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(177, 72);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(264, 107);
            this.Controls.Add(this.rbBusiness);
            this.Controls.Add(this.rbHome);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddressTypeSelectorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Address Labels";
            this.ResumeLayout(false);
        }
    }
}
