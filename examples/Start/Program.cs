// The start: does the CRM's part and no more. It opens the sample database, creates the stand-in
// CRM window, loads the add-in as the CRM would, logs the sample user on and runs the window.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Act.UI;
using NorvoVo.Controls;
using NorvoVo.Host;

internal static class Program
{
    [STAThread]
    private static void Main(string[] args)
    {
        string database = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sample.json");
        ActApplication app = new ActApplication();
        new MainClass().OnLoad(app);
        app.LogOn(database, args.Length > 1 ? args[1] : "Chris Admin");

        // The layout controls (003) on the contact pane, as a contact layout would hold them.
        NorvoVoTabbedPanel tabs = new NorvoVoTabbedPanel { Bounds = new Rectangle(480, 45, 350, 250) };
        TabPage fields = new TabPage("Layout controls");
        fields.Controls.Add(new NorvoVoAddressLabelDropdown { Bounds = new Rectangle(10, 10, 200, 24) });
        fields.Controls.Add(new NorvoVoInsertHistoryButton { Bounds = new Rectangle(10, 45, 120, 26) });
        fields.Controls.Add(new NorvoVoSaveButton { Bounds = new Rectangle(140, 45, 80, 26) });
        fields.Controls.Add(new NorvoVoWhiteboardClearButton { Bounds = new Rectangle(230, 45, 120, 26) });
        TabPage grid = new TabPage("Grid");
        grid.Controls.Add(new DataGridViewPlus.DataGridViewPlus { Dock = DockStyle.Fill, ColumnCount = 2 });
        tabs.TabPages.AddRange(new[] { fields, grid });
        app.Controls.Find("ContactPane", true)[0].Controls.Add(tabs);
        Application.Run(app);
    }
}
