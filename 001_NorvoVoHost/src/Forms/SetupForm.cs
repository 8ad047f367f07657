using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorvoVo.Host.Structures;
using NorvoVo.Plugin;

namespace NorvoVo.Host
{
    /// <summary>
    /// One tab per plugin that offers a settings page. OK asks each of those plugins to save.
    /// </summary>
    public class SetupForm : Form
    {
        private TabControl tcPlugins;
        private Button btnOK;
        private Button btnCancel;
        private readonly List<CPlugin> shownPlugins = new List<CPlugin>();

        public SetupForm()
        {
            InitializeComponent();
        }

        public PluginServices HostServices { get; set; }

        private void SetupForm_Load(object sender, EventArgs e)
        {
            foreach (AvailablePlugin plugin in HostServices.AvailablePlugins)
            {
                // A plugin without a page for this user (null) gets no tab and is not saved.
                UserControl page = plugin.Instance.ConfigurationInterface;
                if (page == null)
                    continue;
                TabPage tab = new TabPage(plugin.Instance.Name);
                page.Dock = DockStyle.Fill;
                tab.Controls.Add(page);
                tcPlugins.TabPages.Add(tab);
                shownPlugins.Add(plugin.Instance);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            foreach (CPlugin plugin in shownPlugins)
                plugin.OnSave();
            DialogResult = DialogResult.OK;
        }

        private void SetupForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The pages belong to the plugins and are shown again next time, so they are taken
            // off the tabs before this form is disposed.
            foreach (TabPage tab in tcPlugins.TabPages)
                tab.Controls.Clear();
        }

        private void InitializeComponent()
        {
            this.tcPlugins = new System.Windows.Forms.TabControl();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.tcPlugins.Location = new System.Drawing.Point(12, 12);
            this.tcPlugins.Name = "tcPlugins";
            this.tcPlugins.Size = new System.Drawing.Size(520, 360);
            this.btnOK.Location = new System.Drawing.Point(376, 380);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(457, 380);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(544, 415);
            this.Controls.Add(this.tcPlugins);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Name = "SetupForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Setup";
            this.Load += new System.EventHandler(this.SetupForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SetupForm_FormClosed);
            this.ResumeLayout(false);
        }
    }
}
