using System.Windows.Forms;

namespace NorvoVo.Plugin
{
    /// <summary>
    /// The settings page: the company name shown in the navigation bar and the window title.
    /// </summary>
    public class ucConfig : UserControl
    {
        public TextBox tbCompanyName;
        public TextBox tbTitle;
        private Label lblCompanyName;
        private Label lblTitle;

        public ucConfig()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblCompanyName = new System.Windows.Forms.Label();
            this.tbCompanyName = new System.Windows.Forms.TextBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.tbTitle = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            this.lblCompanyName.AutoSize = true;
            this.lblCompanyName.Location = new System.Drawing.Point(12, 15);
            this.lblCompanyName.Name = "lblCompanyName";
            this.lblCompanyName.Text = "Company name:";
            this.tbCompanyName.Location = new System.Drawing.Point(110, 12);
            this.tbCompanyName.Name = "tbCompanyName";
            this.tbCompanyName.Size = new System.Drawing.Size(260, 20);
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(12, 45);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "Window title:";
            this.tbTitle.Location = new System.Drawing.Point(110, 42);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(260, 20);
            this.Controls.Add(this.lblCompanyName);
            this.Controls.Add(this.tbCompanyName);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.tbTitle);
            this.Name = "ucConfig";
            this.Size = new System.Drawing.Size(390, 80);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
