using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorvoVo.Host.Structures;
using NorvoVo.Plugin;

namespace NorvoVo.Host
{
    /// <summary>
    /// Lists the plugins that offer a settings page and shows the chosen one's page in a panel on
    /// the form itself, so a page's parent's parent is this form. OK asks each of those plugins to
    /// save.
    /// </summary>
    public class SetupForm : Form
    {
        private ListBox lbPlugins;
        private Panel pnlPage;
        private Button btnOK;
        private Button btnCancel;
        private readonly List<CPlugin> shownPlugins = new List<CPlugin>();
        private readonly List<UserControl> pages = new List<UserControl>();

        public SetupForm()
        {
            InitializeComponent();
        }

        public PluginServices HostServices { get; set; }

        private void SetupForm_Load(object sender, EventArgs e)
        {
            foreach (AvailablePlugin plugin in HostServices.AvailablePlugins)
            {
                // A plugin without a page for this user (null) is not listed and not saved.
                UserControl page = plugin.Instance.ConfigurationInterface;
                if (page == null)
                    continue;
                shownPlugins.Add(plugin.Instance);
                pages.Add(page);
                lbPlugins.Items.Add(plugin.Instance.Name);
            }
            if (lbPlugins.Items.Count > 0)
                lbPlugins.SelectedIndex = 0;
        }

        private void lbPlugins_SelectedIndexChanged(object sender, EventArgs e)
        {
            pnlPage.Controls.Clear();
            if (lbPlugins.SelectedIndex >= 0)
                pnlPage.Controls.Add(pages[lbPlugins.SelectedIndex]);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            foreach (CPlugin plugin in shownPlugins)
                plugin.OnSave();
            DialogResult = DialogResult.OK;
        }

        private void SetupForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The pages belong to the plugins and are shown again next time, so the page is taken
            // off the panel before this form is disposed.
            pnlPage.Controls.Clear();
        }

        private void InitializeComponent()
        {
            this.lbPlugins = new System.Windows.Forms.ListBox();
            this.pnlPage = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lbPlugins.Location = new System.Drawing.Point(12, 12);
            this.lbPlugins.Name = "lbPlugins";
            this.lbPlugins.Size = new System.Drawing.Size(160, 440);
            this.lbPlugins.SelectedIndexChanged += new System.EventHandler(this.lbPlugins_SelectedIndexChanged);
            this.pnlPage.AutoScroll = true;
            this.pnlPage.Location = new System.Drawing.Point(180, 12);
            this.pnlPage.Name = "pnlPage";
            this.pnlPage.Size = new System.Drawing.Size(660, 440);
            this.btnOK.Location = new System.Drawing.Point(684, 460);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(765, 460);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(852, 495);
            this.Controls.Add(this.lbPlugins);
            this.Controls.Add(this.pnlPage);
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
