using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace NorvoVo.IconChanger
{
    /// <summary>
    /// The settings page: a local file or a web address for the group picture, and whether to keep
    /// a local copy. A local file is previewed as it is chosen.
    /// </summary>
    public class ucIconChanger : UserControl
    {
        public PictureBox pbImage;
        public RadioButton rbLocal;
        public RadioButton rbURL;
        public CheckBox ckbSaveLocalCopy;
        public TextBox tbFilePath;
        private Button btnBrowse;

        public ucIconChanger()
        {
            InitializeComponent();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Images|*.png;*.jpg;*.jpeg;*.gif;*.bmp|All files|*.*" })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    rbLocal.Checked = true;
                    tbFilePath.Text = dialog.FileName;
                }
            }
        }

        private void tbFilePath_TextChanged(object sender, EventArgs e)
        {
            pbImage.Image = rbLocal.Checked && File.Exists(tbFilePath.Text) ? Image.FromFile(tbFilePath.Text) : null;
        }

        private void InitializeComponent()
        {
            this.rbLocal = new System.Windows.Forms.RadioButton();
            this.rbURL = new System.Windows.Forms.RadioButton();
            this.tbFilePath = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.ckbSaveLocalCopy = new System.Windows.Forms.CheckBox();
            this.pbImage = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            this.rbLocal.AutoSize = true;
            this.rbLocal.Checked = true;
            this.rbLocal.Location = new System.Drawing.Point(12, 10);
            this.rbLocal.Name = "rbLocal";
            this.rbLocal.Text = "Local file";
            this.rbURL.AutoSize = true;
            this.rbURL.Location = new System.Drawing.Point(120, 10);
            this.rbURL.Name = "rbURL";
            this.rbURL.Text = "Web address";
            this.tbFilePath.Location = new System.Drawing.Point(12, 36);
            this.tbFilePath.Name = "tbFilePath";
            this.tbFilePath.Size = new System.Drawing.Size(300, 20);
            this.tbFilePath.TextChanged += new System.EventHandler(this.tbFilePath_TextChanged);
            this.btnBrowse.Location = new System.Drawing.Point(318, 34);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            this.ckbSaveLocalCopy.AutoSize = true;
            this.ckbSaveLocalCopy.Location = new System.Drawing.Point(12, 64);
            this.ckbSaveLocalCopy.Name = "ckbSaveLocalCopy";
            this.ckbSaveLocalCopy.Text = "Save a local copy";
            this.pbImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbImage.Location = new System.Drawing.Point(12, 92);
            this.pbImage.Name = "pbImage";
            this.pbImage.Size = new System.Drawing.Size(130, 60);
            this.pbImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.Controls.Add(this.rbLocal);
            this.Controls.Add(this.rbURL);
            this.Controls.Add(this.tbFilePath);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.ckbSaveLocalCopy);
            this.Controls.Add(this.pbImage);
            this.Name = "ucIconChanger";
            this.Size = new System.Drawing.Size(410, 165);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
