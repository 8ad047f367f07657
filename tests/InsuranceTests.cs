using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Act.UI;
using Newtonsoft.Json.Linq;
using NorvoVo.Insurance;
using Xunit;

namespace Tests
{
    /// <summary>The insurance part (006): contacts and policies imported from a workbook.</summary>
    public class InsuranceTests
    {
        private static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
        private string ann;

        private JObject Database()
        {
            JObject db = Support.Database();
            Support.ContactField(db, "EMAIL", "E-mail");
            Support.Table(db, "Insurance", "Carrier");
            Support.Table(db, "Policy", "Policy Number", "Premium:Decimal", "Notes");
            ann = Support.Contact(db, "{ FIRSTNAME: 'Ann', LASTNAME: 'Lee', EMAIL: 'ANN@example.com' }");
            return db;
        }

        /// <summary>InsruanceManager.OnActLogon past its licence check: both custom tables are looked up.</summary>
        private static InsruanceManager Logon(ActApplication app)
        {
            InsruanceManager plugin = new InsruanceManager { ActApp = app };
            Support.Call(plugin, "CreateSubEntityTable");
            Support.Call(plugin, "CreateSubEntityTable2");
            Assert.True((bool)Support.Get(plugin, "IsTablesCreated"));
            return plugin;
        }

        private static Support.Step OpenFile(string workbook)
        {
            return Support.On<OpenFileForm>(f => { Support.Find<TextBox>(f, "tbPath").Text = Path.Combine(Data, workbook); Support.Find<Button>(f, "btnOK").PerformClick(); });
        }

        private static void Map(ExcelImportForm form, string first, string action, params string[] fields)
        {
            for (int c = 0; c < fields.Length; c++)
                Support.Find<ComboBox>(form, "cbMap" + c).SelectedItem = fields[c];
            Support.Find<CheckBox>(form, "ckbDupeChecking").Checked = true;
            Support.Find<ComboBox>(form, "cbFirstMatch").SelectedItem = first;
            Support.Find<ComboBox>(form, "cbDupeAction").SelectedItem = action;
            Support.Find<Button>(form, "btnImport").PerformClick();
        }

        /// <summary>Marshal.FinalReleaseComObject refuses the stand-in's sheet once the import form has closed.</summary>
        private static readonly Support.Step ReleaseRefused = Support.Reply(DialogResult.OK);

        [Fact]
        public void ContactImportAddsNewContactsAndUpdatesTheDuplicateByEmail()
        {
            ActApplication app = Support.Start(Database());
            InsruanceManager plugin = Logon(app);

            Support.Script(OpenFile("Contacts.xlsx"),
                Support.On<ExcelImportForm>(f => Map(f, "Contact: E-mail", "Update", "Contact: First Name", "Contact: Last Name", "Contact: E-mail")),
                Support.Reply(DialogResult.OK), ReleaseRefused);
            Support.Call(plugin, "Import_Click", "");

            Assert.Equal("Import from Excel: 2 added, 1 updated, 0 skipped.", Support.Messages[0]);
            Assert.StartsWith("Error: The workbook could not be imported: System.ArgumentException", Support.Messages[1]);
            JToken[] contacts = Support.Saved(app)["Contacts"].ToArray();
            Assert.Equal(5, contacts.Length);
            Assert.Equal("Lee-Smith", (string)Support.Values(Support.Saved(app), ann)["LASTNAME"]);
            Assert.Equal(new[] { "Bob Ray bob@example.com", "Cy Doe cy@example.com" }, contacts.Skip(3).Select(c => c["Values"]["FIRSTNAME"] + " " + c["Values"]["LASTNAME"] + " " + c["Values"]["EMAIL"]));
        }

        [Fact]
        public void PolicyImportLinksRowsToTheCurrentContactAndTheSavedMapComesBack()
        {
            ActApplication app = Support.Start(Database());
            InsruanceManager plugin = Logon(app);

            Support.Script(OpenFile("Policies.xlsx"),
                Support.On<ExcelImportForm>(f => Map(f, "Policy: Policy Number", "Skip", "Policy: Policy Number", "Policy: Premium", "Policy: Notes")),
                Support.Reply(DialogResult.OK), ReleaseRefused);
            Support.Call(plugin, "Policy_Import_Click", "");
            Assert.Equal("Import from Excel: 2 added, 0 updated, 0 skipped.", Support.Messages[0]);

            string[] offered = null;
            Support.Script(OpenFile("Policies.xlsx"),
                Support.On<ExcelImportForm>(f =>
                {
                    offered = new[] { "cbMap0", "cbMap1", "cbMap2", "cbFirstMatch", "cbDupeAction" }.Select(n => Support.Find<ComboBox>(f, n).Text).ToArray();
                    Support.Find<Button>(f, "btnImport").PerformClick();
                }),
                Support.Reply(DialogResult.OK), ReleaseRefused);
            Support.Call(plugin, "Policy_Import_Click", "");

            Assert.Equal(new[] { "Policy: Policy Number", "Policy: Premium", "Policy: Notes", "Policy: Policy Number", "Skip" }, offered);
            Assert.Equal("Import from Excel: 0 added, 0 updated, 2 skipped.", Support.Messages[0]);
            JToken[] rows = Support.Rows(Support.Saved(app), "Policy").ToArray();
            Assert.Equal(new[] { "P-100:1200.5:home", "P-200:80:car" }, rows.Select(r => r["Values"]["Policy Number"] + ":" + r["Values"]["Premium"] + ":" + r["Values"]["Notes"]));
            Assert.All(rows, r => Assert.Equal(Support.AdminId, (string)r["Contacts"].Single()));
        }

        [Fact]
        public void OpenFileFormKeepsAskingWhileThePathIsEmpty()
        {
            DialogResult result = DialogResult.None;
            Support.Script(Support.On<OpenFileForm>(f =>
            {
                Support.Find<Button>(f, "btnOK").PerformClick();
                Support.Find<Button>(f, "btnCancel").PerformClick();
            }), Support.Reply(DialogResult.OK));
            using (OpenFileForm form = new OpenFileForm())
                result = form.ShowDialog();
            Assert.Equal(new[] { "Import from Excel: Choose an existing workbook to import." }, Support.Messages);
            Assert.Equal(DialogResult.Cancel, result);
        }

        [Fact]
        public void LoggerWritesItsFileAndPromptsForAnError()
        {
            StringWriter console = new StringWriter();
            TextWriter before = Console.Out;
            Console.SetOut(console);
            try
            {
                Logger.GetInstance.LogAndPrompt("policy import failed", LogLevel.ERROR);
            }
            finally
            {
                Console.SetOut(before);
            }
            Assert.Contains("policy import failed", console.ToString());
            string log = File.ReadAllText((string)Support.Get(Logger.GetInstance, "logPath"));
            Assert.Contains("3680ERROR3688policy import failed", log);
        }
    }
}
