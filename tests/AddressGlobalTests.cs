using System;
using System.Linq;
using System.Windows.Forms;
using Act.Framework.Contacts;
using Act.UI;
using Newtonsoft.Json.Linq;
using NorvoVo.AddressGlobal;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The address part (002) on a database with the fields it reads. Their names come from hidden
    /// strings, so the database uses the placeholders: the number of each string as text.
    /// </summary>
    public class AddressGlobalTests
    {
        private static readonly string[][] Descriptors =
        {
            new[] { "_cfdAddressType", "256" }, new[] { "_cfdBusinessAddress1", "#284" }, new[] { "_cfdBusinessAddress2", "#340" },
            new[] { "_cfdBusinessAddress3", "#396" }, new[] { "_cfdBusinessCity", "#452" }, new[] { "_cfdBusinessState", "#506" },
            new[] { "_cfdBusinessCountry", "#562" }, new[] { "_cfdBusinessZipCode", "#630" }, new[] { "_cfdLabelSourceField", "#696" },
            new[] { "_cfdHomeAddress1", "#746" }, new[] { "_cfdHomeAddress2", "#794" }, new[] { "_cfdHomeAddress3", "#842" },
            new[] { "_cfdHomeCity", "#890" }, new[] { "_cfdHomeState", "#936" }, new[] { "_cfdHomeCountry", "#984" },
            new[] { "_cfdHomeZipCode", "#1044" }, new[] { "_cfdLabelLocked", "1102" }, new[] { "_cfdAddressLabel", "1202" },
            new[] { "_cfdPartnerFirstName", "1232" }, new[] { "_cfdPartnerLastName", "1270" }, new[] { "_cfdSalutation", "1302" },
            new[] { "_cfdSalutationLocked", "1342" }, new[] { "_fdAddress1", "1378" }, new[] { "_fdAddress2", "1400" },
            new[] { "_fdAddress3", "1422" }, new[] { "_fdCity", "1444" }, new[] { "_fdCountry", "1456" }, new[] { "_fdState", "1474" },
            new[] { "_fdZipCode", "1494" }, new[] { "_fdAddressType", "256" }, new[] { "_fdIsBusinessAddress", "1520" },
            new[] { "_fdIsHomeAddress", "1542" }, new[] { "_fdUseForLabel", "1202" }
        };

        private string ann, john;

        private JObject Database()
        {
            JObject db = Support.Database();
            foreach (string column in new[] { "284", "340", "396", "452", "506", "562", "630", "696", "746", "794", "842", "890", "936", "984", "1044" })
                Support.ContactField(db, column, "Column " + column);
            foreach (string display in new[] { "256", "1202", "1232", "1270", "1302" })
                Support.ContactField(db, "F" + display, display);
            Support.ContactField(db, "F1102", "1102", "YesNo");
            Support.ContactField(db, "F1342", "1342", "YesNo");
            Support.Table(db, "3358", "1378", "1400", "1422", "1444", "1456", "1474", "1494", "256", "1520:YesNo", "1542:YesNo", "1202:YesNo");
            ann = Support.Contact(db, "{ FIRSTNAME: 'Ann', LASTNAME: 'Lee', F1232: 'Tom', '284': '1 Main St', '452': 'Leeds', '630': 'LS1', '562': 'UK', '746': '2 Home Rd', '890': 'York' }");
            john = Support.Contact(db, "{ FIRSTNAME: 'John', LASTNAME: 'Smith', '284': '5 High St', '506': 'WY', '630': '82001', '562': 'US' }");
            return db;
        }

        /// <summary>AddressTable.OnActLogon past its licence check, as it is written.</summary>
        private static AddressTable Logon(ActApplication app)
        {
            AddressTable plugin = new AddressTable { ActApp = app };
            Type store = typeof(AddressTable).Assembly.GetType("NorvoVo.AddressGlobal.ConfigurationStore");
            Support.Set(plugin, "_configStore", Activator.CreateInstance(store, Support.Call(plugin, "GetConfigurationFolder")));
            Support.Call(plugin, "LoadConfiguration");
            Support.Call(plugin, "InitializeCustomEntityDescriptor");
            ConfigurationItem config = (ConfigurationItem)Support.Get(plugin, "_configItem");
            ucAddressPrefs prefs = (ucAddressPrefs)Support.Get(plugin, "_ucPrefs");
            prefs.ckbUpdateAddressLabelAutomatically.Checked = config.UpdateLabelAutomatically;
            prefs.rbBusinessAddress.Checked = config.UseBusinessAddress;
            prefs.rbHomeAddress.Checked = config.UseHomeAddress;
            foreach (string[] d in Descriptors)
            {
                int id = int.Parse(d[1].TrimStart('#'));
                Support.Set(plugin, d[0], d[1].StartsWith("#") ? Support.Call(plugin, "GetContactFieldByColumn", id)
                    : d[0].StartsWith("_cfd") ? Support.Call(plugin, "GetContactFieldDescriptor", Support.Call(plugin, "GetResourceString", id))
                    : Support.Call(plugin, "GetMutableEntityFieldDescriptor", Support.Call(plugin, "GetResourceString", id)));
            }
            Assert.True((bool)Support.Get(plugin, "_customTableAvailable"));
            app.CurrentContactChanged += Support.Handler<EventHandler>(plugin, "ActApp_OnCurrentContactChanged");
            Support.Call(plugin, "ActApp_OnCurrentContactChanged", null, null);
            return plugin;
        }

        [Fact]
        public void UpdateSalutationsJoinsThePartnersFirstName()
        {
            ActApplication app = Support.Start(Database());
            AddressTable plugin = Logon(app);
            Support.Lookup(app, ann, john);

            Support.Script(Support.Reply(DialogResult.Yes), Support.Reply(DialogResult.OK));
            Support.Call(plugin, "OnUpdateSalutations", "");

            JObject saved = Support.Saved(app);
            Assert.Equal("Ann2992Tom", (string)Support.Values(saved, ann)["F1302"]);
            Assert.Equal("John", (string)Support.Values(saved, john)["F1302"]);
            Assert.Equal(new[] { "2500: 228022382", ": 2598" }, Support.Messages);
        }

        [Fact]
        public void UpdateSalutationsWithAnEmptyLookupSaysSoAndChangesNothing()
        {
            ActApplication app = Support.Start(Database());
            AddressTable plugin = Logon(app);
            Support.Lookup(app);

            Support.Script(Support.Reply(DialogResult.OK));
            Support.Call(plugin, "OnUpdateSalutations", "");

            Assert.Equal(new[] { "2226: 1988" }, Support.Messages);
            Assert.Null(Support.Values(Support.Saved(app), ann)["F1302"]);
        }

        [Fact]
        public void UpdateAddressLabelsSyncsBothAddressesAndWritesTheChosenLabel()
        {
            ActApplication app = Support.Start(Database());
            AddressTable plugin = Logon(app);
            Support.Lookup(app, ann, john);

            Support.Script(Support.On<AddressTypeSelectorForm>(f => { f.rbBusiness.Checked = true; f.AcceptButton.PerformClick(); }),
                Support.Reply(DialogResult.Yes), Support.Reply(DialogResult.OK));
            Support.Call(plugin, "OnUpdateAddressLabels", "");

            JObject saved = Support.Saved(app);
            string nl = Environment.NewLine;
            Assert.Equal("Ann2992Tom2966Lee" + nl + "1 Main St" + nl + "Leeds2966LS1" + nl + "UK", (string)Support.Values(saved, ann)["F1202"]);
            Assert.Equal("John Smith" + nl + "5 High St" + nl + "WY296682001" + nl + "US", (string)Support.Values(saved, john)["F1202"]);
            Assert.Equal("2934", (string)Support.Values(saved, john)["F256"]);

            JToken[] annRows = Support.Rows(saved, "3358").Where(r => (string)r["Contacts"][0] == ann).ToArray();
            JToken business = annRows.Single(r => (string)r["Values"]["256"] == "2934");
            JToken home = annRows.Single(r => (string)r["Values"]["256"] == "2954");
            // Business is chosen: its row is the label source; the new home row is never flagged.
            Assert.Equal(new[] { "1 Main St", "Leeds", "True", "True" }, new[] { "1378", "1444", "1520", "1202" }.Select(f => (string)business["Values"][f]));
            Assert.Equal(new[] { "2 Home Rd", "York", "True", null }, new[] { "1378", "1444", "1542", "1202" }.Select(f => (string)home["Values"][f]));
            Assert.Equal(2, Support.Rows(saved, "3358").Count(r => (string)r["Contacts"][0] == john));
        }

        [Fact]
        public void FieldTrackingFollowsTheCurrentContactWithOneSubscription()
        {
            ActApplication app = Support.Start(Database());
            AddressTable plugin = Logon(app);
            Contact first = app.ApplicationState.CurrentContact;
            Assert.Same(app.ActFramework.CurrentUser.Contact, Support.Get(plugin, "_lastCurrentContact"));

            app.MoveContact(1);
            Contact next = app.ApplicationState.CurrentContact;
            Assert.Same(next, Support.Get(plugin, "_lastCurrentContact"));
            app.MoveContact(-1);
            app.MoveContact(1);
            Assert.Single(Handlers(next), h => h.Target == plugin);
        }

        private static Delegate[] Handlers(Contact contact)
        {
            Delegate handler = (Delegate)Support.Get(contact.Fields, "FieldChanged");
            return handler == null ? new Delegate[0] : handler.GetInvocationList();
        }

        [Fact]
        public void PreferencesAreSavedAndReadBackByAdministratorsOnly()
        {
            ActApplication app = Support.Start(Database());
            AddressTable plugin = Logon(app);
            ucAddressPrefs page = (ucAddressPrefs)plugin.ConfigurationInterface;
            page.ckbUpdateAddressLabelAutomatically.Checked = true;
            page.rbHomeAddress.Checked = true;
            Assert.True(plugin.OnSave());

            ucAddressPrefs read = (ucAddressPrefs)Logon(app).ConfigurationInterface;
            Assert.True(read.ckbUpdateAddressLabelAutomatically.Checked);
            Assert.True(read.rbHomeAddress.Checked);
            Assert.False(read.rbBusinessAddress.Checked);

            ActApplication standard = Support.Start(Database(), "Sam Standard");
            AddressTable other = Logon(standard);
            Assert.Null(other.ConfigurationInterface);
            Assert.False(other.OnSave());
        }
    }
}
