using System;
using Act.Shared.Windows.Forms.Navigation;
using Act.UI;
using NorvoVo.Plugin;
using Xunit;

namespace Tests
{
    /// <summary>The title changer (011): the saved title and company name on the CRM's window.</summary>
    public class TitleChangerTests
    {
        /// <summary>TitleChanger.OnActLogon past its licence check, as it is written.</summary>
        private static TitleChanger Logon(ActApplication app)
        {
            TitleChanger plugin = new TitleChanger { ActApp = app };
            Type store = typeof(TitleChanger).Assembly.GetType("App.Storage.FileStore");
            Support.Set(plugin, "_jsonHandler", Activator.CreateInstance(store, Support.Call(plugin, "GetWorkGroupPath")));
            app.CurrentViewChanged += Support.Handler<EventHandler>(plugin, "ActApp_CurrentViewChanged");
            app.TextChanged += Support.Handler<EventHandler>(plugin, "ActApp_TextChanged");
            app.BeforeLogoff += Support.Handler<EventHandler>(plugin, "ActApp_BeforeLogoff");
            Support.Call(plugin, "ActApp_TextChanged", null, null);
            plugin.InitializeUI();
            return plugin;
        }

        [Fact]
        public void SavedTitleAndCompanyNameBecomeTheWindowsTitleAndGroupText()
        {
            ActApplication app = Support.Start(Support.Database());
            app.Text = "Act! Premium";
            TitleChanger plugin = Logon(app);
            ucConfig page = (ucConfig)plugin.ConfigurationInterface;
            page.tbCompanyName.Text = "Northwind";
            page.tbTitle.Text = "Northwind CRM";

            Assert.True(plugin.OnSave());
            Assert.Equal("Northwind CRM", app.Text);
            Assert.Equal("Northwind", ((NavBar)app.Controls["NavBar1"]).Groups["TITLE_CHANGER"].Text);

            ActApplication next = Support.Start(app.PADFileToOpen);
            next.Text = "Act! Premium";
            Logon(next);
            Assert.Equal("Northwind CRM", next.Text);
            next.Text = "Act! Premium - Contacts";
            Assert.Equal("Northwind CRM", next.Text);
            next.LogOff();
            Assert.Equal("Act! Premium", next.Text);
        }
    }
}
