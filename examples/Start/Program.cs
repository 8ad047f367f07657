// The start: does the CRM's part and no more. It opens the sample database, creates the stand-in
// CRM window, loads the add-in as the CRM would, logs the sample user on and runs the window.
using System;
using System.IO;
using System.Windows.Forms;
using Act.UI;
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
        Application.Run(app);
    }
}
