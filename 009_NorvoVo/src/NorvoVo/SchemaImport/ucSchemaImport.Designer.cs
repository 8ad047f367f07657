namespace NorvoVo.SchemaImport
{
    partial class ucSchemaImport
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.TabPage optionsTab;
        private System.Windows.Forms.TabPage readyTab;
        private System.Windows.Forms.Label readyLabel;
        private System.Windows.Forms.PictureBox SchemaImportActLogo;
        private System.Windows.Forms.Label descriptionLabel;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Panel headerPanel;
        private System.Windows.Forms.Button backButton;
        private System.Windows.Forms.Button nextButton;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button finishButton;
        private TablessControl ControlTab;
        private System.Windows.Forms.TabPage welcomeTab;
        private System.Windows.Forms.Label welcomeLabel;
        private System.Windows.Forms.TabPage checksTab;
        private System.Windows.Forms.Panel buttonPanel;
        private System.Windows.Forms.Label welcomeNoteLabel;
        private System.Windows.Forms.Label linkSuffixLabel;
        private System.Windows.Forms.LinkLabel commandLinkLabel;
        private System.Windows.Forms.Label linkPrefixLabel;
        private System.Windows.Forms.Label adminCheckLabel;
        private System.Windows.Forms.Label checksHeaderLabel;
        private System.Windows.Forms.PictureBox adminCheckPicture;
        private System.Windows.Forms.PictureBox syncCheckPicture;
        private System.Windows.Forms.Label syncCheckLabel;
        private System.Windows.Forms.Label checkResultLabel;
        private System.Windows.Forms.Label readyDescriptionLabel;
        private System.Windows.Forms.TabPage installTab;
        private System.Windows.Forms.TabPage finishTab;
        private System.Windows.Forms.GroupBox logGroupBox;
        private System.Windows.Forms.TextBox LogText;
        private System.Windows.Forms.Label finishLabel;
        private System.Windows.Forms.CheckBox finishOptionCheckBox;
        private System.Windows.Forms.CheckBox installSamplesCheckBox;
        private System.Windows.Forms.Label optionsLabel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucSchemaImport));
            this.SchemaImportActLogo = new System.Windows.Forms.PictureBox();
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.titleLabel = new System.Windows.Forms.Label();
            this.headerPanel = new System.Windows.Forms.Panel();
            this.backButton = new System.Windows.Forms.Button();
            this.nextButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.finishButton = new System.Windows.Forms.Button();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.ControlTab = new TablessControl();
            this.welcomeTab = new System.Windows.Forms.TabPage();
            this.commandLinkLabel = new System.Windows.Forms.LinkLabel();
            this.linkSuffixLabel = new System.Windows.Forms.Label();
            this.linkPrefixLabel = new System.Windows.Forms.Label();
            this.welcomeNoteLabel = new System.Windows.Forms.Label();
            this.welcomeLabel = new System.Windows.Forms.Label();
            this.checksTab = new System.Windows.Forms.TabPage();
            this.checkResultLabel = new System.Windows.Forms.Label();
            this.checksHeaderLabel = new System.Windows.Forms.Label();
            this.syncCheckPicture = new System.Windows.Forms.PictureBox();
            this.adminCheckPicture = new System.Windows.Forms.PictureBox();
            this.syncCheckLabel = new System.Windows.Forms.Label();
            this.adminCheckLabel = new System.Windows.Forms.Label();
            this.optionsTab = new System.Windows.Forms.TabPage();
            this.installSamplesCheckBox = new System.Windows.Forms.CheckBox();
            this.finishOptionCheckBox = new System.Windows.Forms.CheckBox();
            this.optionsLabel = new System.Windows.Forms.Label();
            this.readyTab = new System.Windows.Forms.TabPage();
            this.readyDescriptionLabel = new System.Windows.Forms.Label();
            this.readyLabel = new System.Windows.Forms.Label();
            this.installTab = new System.Windows.Forms.TabPage();
            this.logGroupBox = new System.Windows.Forms.GroupBox();
            this.LogText = new System.Windows.Forms.TextBox();
            this.finishTab = new System.Windows.Forms.TabPage();
            this.finishLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.SchemaImportActLogo)).BeginInit();
            this.headerPanel.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            this.ControlTab.SuspendLayout();
            this.welcomeTab.SuspendLayout();
            this.checksTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.syncCheckPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.adminCheckPicture)).BeginInit();
            this.optionsTab.SuspendLayout();
            this.readyTab.SuspendLayout();
            this.installTab.SuspendLayout();
            this.logGroupBox.SuspendLayout();
            this.finishTab.SuspendLayout();
            this.SuspendLayout();
            //
            // SchemaImportActLogo
            //
            this.SchemaImportActLogo.Image = ((System.Drawing.Image)(resources.GetObject(GetText(6584))));
            this.SchemaImportActLogo.Location = new System.Drawing.Point(528, 3);
            this.SchemaImportActLogo.Name = GetText(6622);
            this.SchemaImportActLogo.Size = new System.Drawing.Size(94, 82);
            this.SchemaImportActLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.SchemaImportActLogo.TabIndex = 2;
            this.SchemaImportActLogo.TabStop = false;
            //
            // descriptionLabel
            //
            this.descriptionLabel.BackColor = System.Drawing.Color.Transparent;
            this.descriptionLabel.Location = new System.Drawing.Point(15, 42);
            this.descriptionLabel.Name = GetText(6648);
            this.descriptionLabel.Size = new System.Drawing.Size(507, 42);
            this.descriptionLabel.TabIndex = 1;
            this.descriptionLabel.Text = GetText(5324);
            //
            // titleLabel
            //
            this.titleLabel.AutoSize = true;
            this.titleLabel.Font = new System.Drawing.Font(GetText(6680), 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.Location = new System.Drawing.Point(15, 22);
            this.titleLabel.Name = GetText(6724);
            this.titleLabel.Size = new System.Drawing.Size(66, 15);
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = GetText(5306);
            //
            // headerPanel
            //
            this.headerPanel.BackColor = System.Drawing.Color.White;
            this.headerPanel.Controls.Add(this.SchemaImportActLogo);
            this.headerPanel.Controls.Add(this.descriptionLabel);
            this.headerPanel.Controls.Add(this.titleLabel);
            this.headerPanel.Location = new System.Drawing.Point(3, 3);
            this.headerPanel.Name = GetText(6746);
            this.headerPanel.Size = new System.Drawing.Size(648, 88);
            this.headerPanel.TabIndex = 9;
            //
            // backButton
            //
            this.backButton.Enabled = false;
            this.backButton.Location = new System.Drawing.Point(307, 12);
            this.backButton.Name = GetText(6762);
            this.backButton.Size = new System.Drawing.Size(75, 23);
            this.backButton.TabIndex = 2;
            this.backButton.Text = GetText(6788);
            this.backButton.UseVisualStyleBackColor = true;
            this.backButton.Click += new System.EventHandler(this.backButton_Click);
            //
            // nextButton
            //
            this.nextButton.Location = new System.Drawing.Point(388, 12);
            this.nextButton.Name = GetText(6802);
            this.nextButton.Size = new System.Drawing.Size(75, 23);
            this.nextButton.TabIndex = 3;
            this.nextButton.Text = GetText(6820);
            this.nextButton.UseVisualStyleBackColor = true;
            this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
            //
            // closeButton
            //
            this.closeButton.Location = new System.Drawing.Point(550, 11);
            this.closeButton.Name = GetText(6834);
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 6;
            this.closeButton.Text = GetText(6854);
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Visible = false;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            //
            // cancelButton
            //
            this.cancelButton.Location = new System.Drawing.Point(550, 12);
            this.cancelButton.Name = GetText(6870);
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = GetText(6892);
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            //
            // finishButton
            //
            this.finishButton.Enabled = false;
            this.finishButton.Location = new System.Drawing.Point(469, 12);
            this.finishButton.Name = GetText(6910);
            this.finishButton.Size = new System.Drawing.Size(75, 23);
            this.finishButton.TabIndex = 4;
            this.finishButton.Text = GetText(6932);
            this.finishButton.UseVisualStyleBackColor = true;
            this.finishButton.Click += new System.EventHandler(this.finishButton_Click);
            //
            // buttonPanel
            //
            this.buttonPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.buttonPanel.Controls.Add(this.backButton);
            this.buttonPanel.Controls.Add(this.nextButton);
            this.buttonPanel.Controls.Add(this.cancelButton);
            this.buttonPanel.Controls.Add(this.finishButton);
            this.buttonPanel.Controls.Add(this.closeButton);
            this.buttonPanel.Location = new System.Drawing.Point(-2, 393);
            this.buttonPanel.Name = GetText(6950);
            this.buttonPanel.Size = new System.Drawing.Size(676, 87);
            this.buttonPanel.TabIndex = 10;
            this.buttonPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.buttonPanel_Paint);
            //
            // ControlTab
            //
            this.ControlTab.Controls.Add(this.welcomeTab);
            this.ControlTab.Controls.Add(this.checksTab);
            this.ControlTab.Controls.Add(this.optionsTab);
            this.ControlTab.Controls.Add(this.readyTab);
            this.ControlTab.Controls.Add(this.installTab);
            this.ControlTab.Controls.Add(this.finishTab);
            this.ControlTab.Location = new System.Drawing.Point(9, 91);
            this.ControlTab.Name = GetText(6966);
            this.ControlTab.SelectedIndex = 0;
            this.ControlTab.Size = new System.Drawing.Size(616, 309);
            this.ControlTab.TabIndex = 8;
            this.ControlTab.TabStop = false;
            this.ControlTab.SelectedIndexChanged += new System.EventHandler(this.ControlTab_SelectedIndexChanged);
            //
            // welcomeTab
            //
            this.welcomeTab.BackColor = System.Drawing.SystemColors.Control;
            this.welcomeTab.Controls.Add(this.commandLinkLabel);
            this.welcomeTab.Controls.Add(this.linkSuffixLabel);
            this.welcomeTab.Controls.Add(this.linkPrefixLabel);
            this.welcomeTab.Controls.Add(this.welcomeNoteLabel);
            this.welcomeTab.Controls.Add(this.welcomeLabel);
            this.welcomeTab.Location = new System.Drawing.Point(4, 22);
            this.welcomeTab.Name = GetText(6996);
            this.welcomeTab.Padding = new System.Windows.Forms.Padding(3);
            this.welcomeTab.Size = new System.Drawing.Size(608, 283);
            this.welcomeTab.TabIndex = 0;
            this.welcomeTab.Text = GetText(5306);
            //
            // commandLinkLabel
            //
            this.commandLinkLabel.AutoSize = true;
            this.commandLinkLabel.Location = new System.Drawing.Point(39, 252);
            this.commandLinkLabel.Name = GetText(7018);
            this.commandLinkLabel.Size = new System.Drawing.Size(28, 13);
            this.commandLinkLabel.TabIndex = 3;
            this.commandLinkLabel.TabStop = true;
            this.commandLinkLabel.Text = GetText(7042);
            this.commandLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.commandLinkLabel_LinkClicked);
            //
            // linkSuffixLabel
            //
            this.linkSuffixLabel.AutoSize = true;
            this.linkSuffixLabel.Location = new System.Drawing.Point(64, 252);
            this.linkSuffixLabel.Name = GetText(7054);
            this.linkSuffixLabel.Size = new System.Drawing.Size(131, 13);
            this.linkSuffixLabel.TabIndex = 4;
            this.linkSuffixLabel.Text = GetText(7072);
            //
            // linkPrefixLabel
            //
            this.linkPrefixLabel.AutoSize = true;
            this.linkPrefixLabel.Location = new System.Drawing.Point(11, 252);
            this.linkPrefixLabel.Name = GetText(7126);
            this.linkPrefixLabel.Size = new System.Drawing.Size(30, 13);
            this.linkPrefixLabel.TabIndex = 2;
            this.linkPrefixLabel.Text = GetText(7142);
            //
            // welcomeNoteLabel
            //
            this.welcomeNoteLabel.Location = new System.Drawing.Point(11, 218);
            this.welcomeNoteLabel.Name = GetText(7156);
            this.welcomeNoteLabel.Size = new System.Drawing.Size(591, 34);
            this.welcomeNoteLabel.TabIndex = 1;
            this.welcomeNoteLabel.Text = GetText(7172);
            //
            // welcomeLabel
            //
            this.welcomeLabel.Location = new System.Drawing.Point(11, 26);
            this.welcomeLabel.Name = GetText(7538);
            this.welcomeLabel.Size = new System.Drawing.Size(529, 57);
            this.welcomeLabel.TabIndex = 0;
            this.welcomeLabel.Text = GetText(7554);
            //
            // checksTab
            //
            this.checksTab.BackColor = System.Drawing.SystemColors.Control;
            this.checksTab.Controls.Add(this.checkResultLabel);
            this.checksTab.Controls.Add(this.checksHeaderLabel);
            this.checksTab.Controls.Add(this.syncCheckPicture);
            this.checksTab.Controls.Add(this.adminCheckPicture);
            this.checksTab.Controls.Add(this.syncCheckLabel);
            this.checksTab.Controls.Add(this.adminCheckLabel);
            this.checksTab.Location = new System.Drawing.Point(4, 22);
            this.checksTab.Name = GetText(7914);
            this.checksTab.Padding = new System.Windows.Forms.Padding(3);
            this.checksTab.Size = new System.Drawing.Size(608, 283);
            this.checksTab.TabIndex = 1;
            this.checksTab.Text = GetText(5380);
            //
            // checkResultLabel
            //
            this.checkResultLabel.AutoSize = true;
            this.checkResultLabel.Location = new System.Drawing.Point(69, 245);
            this.checkResultLabel.Name = GetText(7952);
            this.checkResultLabel.Size = new System.Drawing.Size(0, 13);
            this.checkResultLabel.TabIndex = 3;
            //
            // checksHeaderLabel
            //
            this.checksHeaderLabel.AutoSize = true;
            this.checksHeaderLabel.Location = new System.Drawing.Point(6, 19);
            this.checksHeaderLabel.Name = GetText(7974);
            this.checksHeaderLabel.Size = new System.Drawing.Size(118, 13);
            this.checksHeaderLabel.TabIndex = 2;
            this.checksHeaderLabel.Text = GetText(7992);
            //
            // syncCheckPicture
            //
            this.syncCheckPicture.Location = new System.Drawing.Point(15, 95);
            this.syncCheckPicture.Name = GetText(8042);
            this.syncCheckPicture.Size = new System.Drawing.Size(41, 33);
            this.syncCheckPicture.TabIndex = 1;
            this.syncCheckPicture.TabStop = false;
            //
            // adminCheckPicture
            //
            this.adminCheckPicture.Location = new System.Drawing.Point(15, 50);
            this.adminCheckPicture.Name = GetText(8056);
            this.adminCheckPicture.Size = new System.Drawing.Size(41, 33);
            this.adminCheckPicture.TabIndex = 1;
            this.adminCheckPicture.TabStop = false;
            //
            // syncCheckLabel
            //
            this.syncCheckLabel.AutoSize = true;
            this.syncCheckLabel.Location = new System.Drawing.Point(62, 106);
            this.syncCheckLabel.Name = GetText(8074);
            this.syncCheckLabel.Size = new System.Drawing.Size(237, 13);
            this.syncCheckLabel.TabIndex = 0;
            this.syncCheckLabel.Text = GetText(8092);
            //
            // adminCheckLabel
            //
            this.adminCheckLabel.AutoSize = true;
            this.adminCheckLabel.Location = new System.Drawing.Point(62, 61);
            this.adminCheckLabel.Name = GetText(8188);
            this.adminCheckLabel.Size = new System.Drawing.Size(182, 13);
            this.adminCheckLabel.TabIndex = 0;
            this.adminCheckLabel.Text = GetText(8204);
            //
            // optionsTab
            //
            this.optionsTab.BackColor = System.Drawing.SystemColors.Control;
            this.optionsTab.Controls.Add(this.installSamplesCheckBox);
            this.optionsTab.Controls.Add(this.finishOptionCheckBox);
            this.optionsTab.Controls.Add(this.optionsLabel);
            this.optionsTab.Location = new System.Drawing.Point(4, 22);
            this.optionsTab.Name = GetText(8282);
            this.optionsTab.Padding = new System.Windows.Forms.Padding(3);
            this.optionsTab.Size = new System.Drawing.Size(608, 283);
            this.optionsTab.TabIndex = 3;
            this.optionsTab.Text = GetText(8314);
            //
            // installSamplesCheckBox
            //
            this.installSamplesCheckBox.AutoSize = true;
            this.installSamplesCheckBox.Checked = true;
            this.installSamplesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.installSamplesCheckBox.Location = new System.Drawing.Point(20, 60);
            this.installSamplesCheckBox.Name = GetText(8344);
            this.installSamplesCheckBox.Size = new System.Drawing.Size(115, 17);
            this.installSamplesCheckBox.TabIndex = 8;
            this.installSamplesCheckBox.Text = GetText(8386);
            this.installSamplesCheckBox.UseVisualStyleBackColor = true;
            //
            // finishOptionCheckBox
            //
            this.finishOptionCheckBox.AutoSize = true;
            this.finishOptionCheckBox.Checked = true;
            this.finishOptionCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.finishOptionCheckBox.Location = new System.Drawing.Point(20, 37);
            this.finishOptionCheckBox.Name = GetText(8426);
            this.finishOptionCheckBox.Size = new System.Drawing.Size(109, 17);
            this.finishOptionCheckBox.TabIndex = 7;
            this.finishOptionCheckBox.Text = GetText(8466);
            this.finishOptionCheckBox.UseVisualStyleBackColor = true;
            //
            // optionsLabel
            //
            this.optionsLabel.AutoSize = true;
            this.optionsLabel.Location = new System.Drawing.Point(17, 10);
            this.optionsLabel.Name = GetText(8504);
            this.optionsLabel.Size = new System.Drawing.Size(124, 13);
            this.optionsLabel.TabIndex = 0;
            this.optionsLabel.Text = GetText(8520);
            //
            // readyTab
            //
            this.readyTab.BackColor = System.Drawing.SystemColors.Control;
            this.readyTab.Controls.Add(this.readyDescriptionLabel);
            this.readyTab.Controls.Add(this.readyLabel);
            this.readyTab.Location = new System.Drawing.Point(4, 22);
            this.readyTab.Name = GetText(8574);
            this.readyTab.Padding = new System.Windows.Forms.Padding(3);
            this.readyTab.Size = new System.Drawing.Size(608, 283);
            this.readyTab.TabIndex = 2;
            this.readyTab.Text = GetText(5958);
            //
            // readyDescriptionLabel
            //
            this.readyDescriptionLabel.Location = new System.Drawing.Point(27, 46);
            this.readyDescriptionLabel.Name = GetText(8606);
            this.readyDescriptionLabel.Size = new System.Drawing.Size(578, 61);
            this.readyDescriptionLabel.TabIndex = 2;
            this.readyDescriptionLabel.Text = GetText(8624);
            //
            // readyLabel
            //
            this.readyLabel.Location = new System.Drawing.Point(25, 23);
            this.readyLabel.Name = GetText(8872);
            this.readyLabel.Size = new System.Drawing.Size(522, 18);
            this.readyLabel.TabIndex = 0;
            this.readyLabel.Text = GetText(8888);
            //
            // installTab
            //
            this.installTab.BackColor = System.Drawing.SystemColors.Control;
            this.installTab.Controls.Add(this.logGroupBox);
            this.installTab.Location = new System.Drawing.Point(4, 22);
            this.installTab.Name = GetText(8992);
            this.installTab.Size = new System.Drawing.Size(608, 283);
            this.installTab.TabIndex = 4;
            this.installTab.Text = GetText(9016);
            //
            // logGroupBox
            //
            this.logGroupBox.Controls.Add(this.LogText);
            this.logGroupBox.Location = new System.Drawing.Point(8, 3);
            this.logGroupBox.Name = GetText(9036);
            this.logGroupBox.Size = new System.Drawing.Size(597, 258);
            this.logGroupBox.TabIndex = 1;
            this.logGroupBox.TabStop = false;
            this.logGroupBox.Text = GetText(9058);
            //
            // LogText
            //
            this.LogText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LogText.Location = new System.Drawing.Point(3, 16);
            this.LogText.Multiline = true;
            this.LogText.Name = GetText(9082);
            this.LogText.ReadOnly = true;
            this.LogText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.LogText.Size = new System.Drawing.Size(591, 239);
            this.LogText.TabIndex = 0;
            //
            // finishTab
            //
            this.finishTab.BackColor = System.Drawing.SystemColors.Control;
            this.finishTab.Controls.Add(this.finishLabel);
            this.finishTab.Location = new System.Drawing.Point(4, 22);
            this.finishTab.Name = GetText(9096);
            this.finishTab.Size = new System.Drawing.Size(608, 283);
            this.finishTab.TabIndex = 5;
            this.finishTab.Text = GetText(9114);
            //
            // finishLabel
            //
            this.finishLabel.Font = new System.Drawing.Font(GetText(6680), 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.finishLabel.Location = new System.Drawing.Point(16, 18);
            this.finishLabel.Name = GetText(9138);
            this.finishLabel.Size = new System.Drawing.Size(529, 57);
            this.finishLabel.TabIndex = 1;
            this.finishLabel.Text = GetText(9154);
            //
            // ucSchemaImport
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonPanel);
            this.Controls.Add(this.headerPanel);
            this.Controls.Add(this.ControlTab);
            this.Name = GetText(9398);
            this.Size = new System.Drawing.Size(644, 437);
            this.Load += new System.EventHandler(this.ucSchemaImport_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SchemaImportActLogo)).EndInit();
            this.headerPanel.ResumeLayout(false);
            this.headerPanel.PerformLayout();
            this.buttonPanel.ResumeLayout(false);
            this.ControlTab.ResumeLayout(false);
            this.welcomeTab.ResumeLayout(false);
            this.welcomeTab.PerformLayout();
            this.checksTab.ResumeLayout(false);
            this.checksTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.syncCheckPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.adminCheckPicture)).EndInit();
            this.optionsTab.ResumeLayout(false);
            this.optionsTab.PerformLayout();
            this.readyTab.ResumeLayout(false);
            this.installTab.ResumeLayout(false);
            this.logGroupBox.ResumeLayout(false);
            this.logGroupBox.PerformLayout();
            this.finishTab.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
