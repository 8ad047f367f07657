using System.Windows.Forms;
using NorvoVo.Host.Structures;

namespace NorvoVo.Host
{
    /// <summary>
    /// Lists the plugins the host loaded, with their version, author and description.
    /// </summary>
    public class frmCustomize : Form
    {
        private ListView lvPlugins;
        private Button btnClose;

        public frmCustomize(ref PluginServices pluginServices)
        {
            InitializeComponent();
            foreach (AvailablePlugin plugin in pluginServices.AvailablePlugins)
            {
                lvPlugins.Items.Add(new ListViewItem(new string[] { plugin.Instance.Name, plugin.Instance.Version, plugin.Instance.Author, plugin.Instance.Description }));
            }
        }

        private void InitializeComponent()
        {
            this.lvPlugins = new System.Windows.Forms.ListView();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lvPlugins.Columns.Add("Name", 160);
            this.lvPlugins.Columns.Add("Version", 70);
            this.lvPlugins.Columns.Add("Author", 140);
            this.lvPlugins.Columns.Add("Description", 300);
            this.lvPlugins.FullRowSelect = true;
            this.lvPlugins.Location = new System.Drawing.Point(12, 12);
            this.lvPlugins.Name = "lvPlugins";
            this.lvPlugins.Size = new System.Drawing.Size(560, 250);
            this.lvPlugins.View = System.Windows.Forms.View.Details;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(497, 270);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.Text = "Close";
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(584, 305);
            this.Controls.Add(this.lvPlugins);
            this.Controls.Add(this.btnClose);
            this.Name = "frmCustomize";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Customize";
            this.ResumeLayout(false);
        }
    }
}
