using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Act.UI;
using Newtonsoft.Json.Linq;
using NorvoVo.Host;
using NorvoVo.Host.Structures;
using NorvoVo.SchemaImport;
using Xunit;

namespace Tests
{
    /// <summary>The schema import wizard (009), driven through its page in the host's Setup form.</summary>
    public class SchemaImportTests
    {
        /// <summary>Shows the wizard's page in Setup.</summary>
        private static ucSchemaImport Open(ActApplication app, SetupForm setup)
        {
            PluginServices services = new PluginServices(app);
            services.AvailablePlugins.Add(new AvailablePlugin { Instance = new SchemaImporter { ActApp = app } });
            setup.HostServices = services;
            setup.Show();
            Application.DoEvents();
            return (ucSchemaImport)Support.Find<Panel>(setup, "pnlPage").Controls[0];
        }

        /// <summary>Goes through the wizard's steps to the install page; the window can be closed afterwards.</summary>
        private static string Install(ActApplication app)
        {
            using (SetupForm setup = new SetupForm())
            {
                ucSchemaImport page = Open(app, setup);
                Button next = (Button)Support.Get(page, "nextButton");
                next.PerformClick();
                Assert.Equal("1242", ((Label)Support.Get(page, "checkResultLabel")).Text);
                next.PerformClick();
                ((CheckBox)Support.Get(page, "installSamplesCheckBox")).Checked = true;
                next.PerformClick();
                Support.Script(Support.Reply(DialogResult.OK));
                next.PerformClick();
                Assert.Equal(new[] { ": 1650" }, Support.Messages);
                setup.Close();
                Assert.False(setup.Visible);
                return ((TextBox)Support.Get(page, "LogText")).Text;
            }
        }

        [Fact]
        public void WizardCreatesItsFieldsSamplesAndRowsOnceAndWritesTheSchemaFile()
        {
            JObject db = Support.Database();
            Support.ContactField(db, "POLICY_NO", "1782");
            Support.Table(db, "2382", "3028", "3056:Decimal", "3086", "3128");
            ActApplication app = Support.Start(db);
            // The sample files go to the layouts folder joined to their names by hidden separator
            // 1124; the wizard does not create that folder, so the test gives it by its placeholder.
            string layouts = app.ActFramework.SupplementalFileManager.Workgroup.GetTypePath((Act.Framework.SupplementalFiles.SupplementalType)3, true) + "1124";
            Directory.CreateDirectory(layouts);

            string log = Install(app);
            Assert.Contains("14181434", log);
            JToken[] fields = Support.Saved(app)["ContactFields"].ToArray();
            Assert.Equal("1806", (string)fields.Single(f => (string)f["DisplayName"] == "1782")["Mask"]);
            Assert.Equal("3486 | 3596", (string)fields.Single(f => (string)f["DisplayName"] == "3476")["Calculation"]);
            Assert.Equal("Memo", (string)fields.Single(f => (string)f["DisplayName"] == "4016")["Type"]);
            Assert.Equal("414240164186 | 4016", (string)fields.Single(f => (string)f["DisplayName"] == "4102")["Calculation"]);

            // A second run adds no rows. (Its field checks look for names of other hidden strings
            // than the ones it creates, so with the placeholders it adds the fields again.)
            Install(app);
            JToken[] rows = Support.Rows(Support.Saved(app), "2382").ToArray();
            Assert.Equal(new[] { "2418", "2484", "2578", "2618", "2652", "2696", "2724", "2758", "2790", "2836", "2864", "2948" }, rows.Select(r => (string)r["Values"]["3028"]));
            Assert.All(rows, r => Assert.Equal(new object[] { 200.0m, "3154", Support.AdminId }, new object[] { (decimal)r["Values"]["3056"], (string)r["Values"]["3128"], (string)r["Contacts"].Single() }));

            Assert.Equal(10, Directory.GetFiles(layouts).Length);
            Assert.StartsWith("<layout", File.ReadAllText(Path.Combine(layouts, "1832")));
            Assert.StartsWith("<schema><table", File.ReadAllText(Path.Combine(Path.GetTempPath(), app.ActFramework.CurrentDatabase + "1484")));

            // A user who is not an administrator fails the checks and cannot go on to the install.
            using (SetupForm setup = new SetupForm())
            {
                ucSchemaImport page = Open(Support.Start(db, "Sam Standard"), setup);
                Button next = (Button)Support.Get(page, "nextButton");
                next.PerformClick();
                Assert.Equal("", ((Label)Support.Get(page, "checkResultLabel")).Text);
                Assert.False(next.Enabled);
            }
        }
    }
}
