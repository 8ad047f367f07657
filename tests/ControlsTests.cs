using System;
using System.Linq;
using System.Windows.Forms;
using Act.UI;
using Newtonsoft.Json.Linq;
using NorvoVo.Controls;
using Xunit;

namespace Tests
{
    /// <summary>The layout controls (003) on the stand-in's contact pane, with the user's own contact current.</summary>
    public class ControlsTests
    {
        private static JObject Database()
        {
            JObject db = Support.Database();
            Support.ContactField(db, "ADDRCAT", "Address Category");
            Support.ContactField(db, "PRIMADDR", "Primary Address");
            Support.ContactField(db, "INS", "Insurance");
            Support.ContactField(db, "WB", "1156");
            JObject values = (JObject)Support.Values(db, Support.AdminId);
            values["INS"] = "POL-123";
            values["WB"] = "call back Monday";
            db["PickLists"] = JArray.Parse("[ { Name: 'Address Category', Items: [ 'Home', 'Work' ] } ]");
            Support.Table(db, "d67d358a-b3db-4caa-860a-67774b258dae", "Address 1", "Address 2", "Address 3", "City", "Country", "State", "Zip",
                "Address Category", "Address ID", "Question Set - LOB", "Should Update Primary");
            Support.Row(db, "d67d358a-b3db-4caa-860a-67774b258dae", "{ 'Address Category': 'Work', 'Address 1': '9 Office Park', 'Should Update Primary': '' }", Support.AdminId);
            Support.Row(db, "d67d358a-b3db-4caa-860a-67774b258dae", "{ 'Address Category': 'Home', 'Address 1': '1 Main St', City: 'Troy', State: 'NY', Zip: '12180', Country: 'USA', 'Should Update Primary': '83920b9e-ebbe-44b0-b3b7-d04ccbe797d2' }", Support.AdminId);
            Support.Row(db, "d67d358a-b3db-4caa-860a-67774b258dae", "{ 'Address Category': 'Work', 'Address 1': '5 Side St', 'Should Update Primary': '83920b9e-ebbe-44b0-b3b7-d04ccbe797d2' }", Support.StandardId);
            return db;
        }

        /// <summary>Puts the control on the contact pane and shows the window, which creates it.</summary>
        private static T OnPane<T>(ActApplication app, T control) where T : Control
        {
            app.Controls.Find("ContactPane", true).Single().Controls.Add(control);
            app.Show();
            app.Activate();
            Application.DoEvents();
            return control;
        }

        /// <summary>The contact pane's field boxes, in field order.</summary>
        private static System.Collections.Generic.IEnumerable<TextBox> FieldBoxes(ActApplication app)
        {
            return app.Controls.Find("ContactPane", true).Single().Controls.OfType<TableLayoutPanel>().Single().Controls.OfType<TextBox>();
        }

        [Fact]
        public void AddressDropdownShowsThePrimaryRowsCategoryAndWritesItsLabelOnAChoice()
        {
            ActApplication app = Support.Start(Database());
            NorvoVoAddressLabelDropdown dropdown = OnPane(app, new NorvoVoAddressLabelDropdown());
            Assert.Equal(new object[] { "Home", "Work" }, dropdown.Items.Cast<object>());
            Assert.Equal("Home", dropdown.Text);

            dropdown.SelectedItem = "Work";

            JToken saved = Support.Values(Support.Saved(app), Support.AdminId);
            string nl = Environment.NewLine;
            Assert.Equal("Chris Admin" + nl + "1 Main St" + nl + "Troy, NY, 12180" + nl + "USA", (string)saved["PRIMADDR"]);
            Assert.Equal("Work", (string)saved["ADDRCAT"]);

            // A dropdown made while another contact is current shows that contact's category.
            app.MoveContact(1);
            NorvoVoAddressLabelDropdown later = OnPane(app, new NorvoVoAddressLabelDropdown());
            app.MoveContact(0);
            Assert.Equal("Work", later.Text);

            // A disposed dropdown no longer listens to the application.
            later.Dispose();
            Assert.DoesNotContain(later, ((EventHandler)Support.Get(app, "CurrentContactChanged")).GetInvocationList().Select(h => h.Target));
            app.Close();
        }

        [Fact]
        public void InsertHistoryButtonCreatesTheInsuranceTypeOnceAndLogsThePolicy()
        {
            ActApplication app = Support.Start(Database());
            NorvoVoInsertHistoryButton button = OnPane(app, new NorvoVoInsertHistoryButton());
            // Its Ctrl+S commits the policy still being typed before the field is read.
            TextBox policy = FieldBoxes(app).Single(b => ((Act.Framework.MutableEntities.MutableEntityFieldDescriptor)b.Tag).DisplayName == "Insurance");
            policy.Focus();
            policy.Text = "POL-456";
            button.PerformClick();
            button.PerformClick();

            JObject saved = Support.Saved(app);
            Assert.Equal(new[] { "Insurance", "Policy Events" }, saved["HistoryTypes"].Values<string>());
            Assert.Equal(new[] { "Insurance" }, saved["ActivityTypes"].Values<string>());
            Assert.Equal(2, saved["Histories"].Count());
            Assert.All(saved["Histories"], h => Assert.Equal(new[] { Support.AdminId, "Insurance", "Insurance", "POL-456" },
                new[] { (string)h["Contacts"][0], (string)h["Values"]["Type"], (string)h["Values"]["Regarding"], (string)h["Values"]["Details"] }));
            app.Close();
        }

        [Fact]
        public void SaveButtonsCtrlSReachesTheHostWhichSavesTheRecord()
        {
            ActApplication app = Support.Start(Database());
            NorvoVoSaveButton button = OnPane(app, new NorvoVoSaveButton());
            TextBox firstName = FieldBoxes(app).First();
            firstName.Focus();
            firstName.Text = "Christine";

            button.PerformClick();

            Assert.Equal("Christine", (string)Support.Values(Support.Saved(app), Support.AdminId)["FIRSTNAME"]);
            app.Close();
        }

        [Fact]
        public void WhiteboardClearButtonEmptiesItsFieldAndSaves()
        {
            ActApplication app = Support.Start(Database());
            NorvoVoWhiteboardClearButton button = OnPane(app, new NorvoVoWhiteboardClearButton());
            Assert.Equal("2180", button.Text);

            button.PerformClick();

            Assert.Equal("", (string)Support.Values(Support.Saved(app), Support.AdminId)["WB"]);
            app.Close();
        }
    }
}
