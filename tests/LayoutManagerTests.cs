using System;
using System.IO;
using System.Windows.Forms;
using Act.UI;
using Act.UI.Designer.Layout;
using Newtonsoft.Json.Linq;
using NorvoVo.IconChanger;
using Xunit;

namespace Tests
{
    /// <summary>The layout manager (007): on a view change it offers the service layout.</summary>
    public class LayoutManagerTests
    {
        /// <summary>InitializeUI is what logon runs past the licence check.</summary>
        private static LayoutManager Logon(ActApplication app)
        {
            LayoutManager plugin = new LayoutManager { ActApp = app };
            plugin.InitializeUI();
            return plugin;
        }

        [Fact]
        public void ViewChangeOffersTheServiceLayoutSwitchesAndKeepsNeverAskAgain()
        {
            // The settings file: application data, then the folder and file of hidden names 0 and 184.
            File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "0", "184"));
            JObject db = Support.Database();
            db["Layouts"] = JArray.Parse("[ { layoutName: 'Standard Contact', Type: 'ltContact' }, { layoutName: 'Service Contact', Type: 'ltContact' } ]");
            ActApplication app = Support.Start(db);
            Logon(app);

            Support.Script(Support.On<LayoutCheckMessageBox>(f => { ((CheckBox)f.Controls["ckbNeverAskAgain"]).Checked = true; f.AcceptButton.PerformClick(); }));
            app.ShowView("ContactDetailView");
            Assert.Equal("Service Contact", app.UILayoutDesignerManager.GetCurrentLayout(LayoutType.ltContact).layoutName);

            ActApplication next = Support.Start(app.PADFileToOpen);
            LayoutManager again = Logon(next);
            Assert.False(((ucLayoutChecker)again.ConfigurationInterface).ckbContact.Checked);
            Support.Script();
            next.ShowView("ContactDetailView");
            Assert.Empty(Support.Messages);
            Assert.Equal("Standard Contact", next.UILayoutDesignerManager.GetCurrentLayout(LayoutType.ltContact).layoutName);
        }
    }
}
