using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Act.UI;
using Act.UI.Core;
using NorvoVo.Host;
using NorvoVo.Host.Structures;
using NorvoVo.Plugin;
using Xunit;

namespace Tests
{
    /// <summary>A plugin part built into the tests, for the host to find.</summary>
    public class TestPlugin : CPlugin
    {
        public static int Saved;
        private readonly UserControl page = new UserControl { Name = "TestPluginPage" };

        public ActApplication ActApp { get; set; }
        public string Name { get { return "Test Plugin"; } }
        public string Description { get { return "Found by the host in its Plugins folder."; } }
        public string Author { get { return "Tests"; } }
        public string Version { get { return "1.0"; } }
        public UserControl ConfigurationInterface { get { return page; } }
        public void OnActLogon() { }
        public void InitializeUI() { }
        public bool OnSave() { Saved++; return true; }
        public void Dispose() { }
    }

    public class HostTests
    {
        private static readonly ResourceManager resources = new ResourceManager("NorvoVo.Host.Resources", typeof(MainClass).Assembly);
        private static string Root { get { return resources.GetString("ActCmd_Root"); } }

        private static CommandBarControlCollection Tools(ActApplication app)
        {
            return app.Explorer.CommandBarCollection[resources.GetString("CommandBar_Tools")].ControlCollection;
        }

        /// <summary>Puts the tests' own assembly, which holds TestPlugin, in the host's Plugins folder.</summary>
        private static PluginServices FindTestPlugin(ActApplication app)
        {
            string folder = System.AppDomain.CurrentDomain.BaseDirectory + resources.GetString("PluginsFolder");
            Directory.CreateDirectory(folder);
            File.Copy(typeof(TestPlugin).Assembly.Location, Path.Combine(folder, "Tests.dll"), true);
            PluginServices services = new PluginServices(app);
            services.FindPlugins();
            return services;
        }

        [Fact]
        public void LogonWithLicenceRefusedShowsAboutButNotCustomize()
        {
            ActApplication app = Support.Start(Support.Database());
            Assert.NotNull(Tools(app)[Root]);
            Assert.NotNull(Tools(app)[Root + resources.GetString("About_Cmd")]);
            Assert.Null(Tools(app)[resources.GetString("ActCmd_Customize")]);

            bool shown = false;
            Support.Script(Support.On<AboutForm>(f => { shown = true; f.Close(); }));
            app.ExecuteCommand(Root + resources.GetString("About_Cmd"));
            Assert.True(shown);
        }

        /// <summary>Compiles a plugin file whose class derives from a class in an assembly that is then deleted.</summary>
        private static string PutBrokenPlugin(string folder)
        {
            string missing = Path.Combine(Path.GetTempPath(), "MissingBase.dll"), broken = Path.Combine(folder, "Broken.dll");
            var compiler = new Microsoft.CSharp.CSharpCodeProvider();
            compiler.CompileAssemblyFromSource(new System.CodeDom.Compiler.CompilerParameters(new string[0], missing), "public class MissingBase { }");
            compiler.CompileAssemblyFromSource(new System.CodeDom.Compiler.CompilerParameters(new[] { missing }, broken), "public class Broken : MissingBase { }");
            File.Delete(missing);
            return broken;
        }

        [Fact]
        public void PluginServicesFindsAndClosesPlugins()
        {
            ActApplication app = Support.Start(Support.Database());
            string broken = PutBrokenPlugin(System.AppDomain.CurrentDomain.BaseDirectory + resources.GetString("PluginsFolder"));
            PluginServices services = FindTestPlugin(app);
            File.Delete(broken);
            AvailablePlugin found = services.AvailablePlugins.Single();
            Assert.Equal("Test Plugin", found.Instance.Name);
            Assert.Same(app, found.Instance.ActApp);
            Assert.EndsWith("Tests.dll", found.AssemblyPath);

            services.ClosePlugins();
            Assert.Empty(services.AvailablePlugins);
        }

        [Fact]
        public void SetupShowsSettingsPagesAndCustomizeListsPlugins()
        {
            ActApplication app = Support.Start(Support.Database());
            // What the licensed part of logon does: the host's plugin services find the plugins.
            MainClass host = new MainClass();
            Support.Set(host, "pluginServices", FindTestPlugin(app));

            int saved = TestPlugin.Saved;
            string[] shown = null;
            Support.Script(Support.On<SetupForm>(f =>
            {
                Control page = Support.Find<Panel>(f, "pnlPage").Controls[0];
                shown = Support.Find<ListBox>(f, "lbPlugins").Items.Cast<string>().Concat(new[] { page.Name, page.Parent.Parent.Name }).ToArray();
                Support.Find<Button>(f, "btnOK").PerformClick();
            }));
            Support.Call(host, "Act_OnConfig_Hander", "");
            Assert.Equal(new[] { "Test Plugin", "TestPluginPage", "SetupForm" }, shown);
            Assert.Equal(saved + 1, TestPlugin.Saved);

            string[] listed = null;
            Support.Script(Support.On<frmCustomize>(f =>
            {
                listed = Support.Find<ListView>(f, "lvPlugins").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                f.Close();
            }));
            Support.Call(host, "Act_OnCustomize_Hander", "");
            Assert.Equal(new[] { "Test Plugin" }, listed);
        }

        [Fact]
        public void LogoffRemovesTheGroupAndLogonAgainAddsItOnce()
        {
            ActApplication app = Support.Start(Support.Database());
            string database = app.PADFileToOpen;
            app.LogOff();
            Assert.Null(Tools(app)[Root]);

            app.LogOn(database, "Chris Admin");
            MenuStrip strip = (MenuStrip)app.Controls.Find(resources.GetString("CommandBar_Tools"), true).Single();
            ToolStripMenuItem root = strip.Items.OfType<ToolStripMenuItem>().Single(i => i.Name == Root);
            Assert.Single(root.DropDownItems.Cast<ToolStripItem>(), i => i.Name == Root + resources.GetString("About_Cmd"));
        }

        [Fact]
        public void IsAdministratorFollowsTheUsersRole()
        {
            MainClass host = new MainClass();
            ActApplication app = new ActApplication();
            host.OnLoad(app);
            app.LogOn(Support.Write(Support.Database()), "Chris Admin");
            Assert.True(host.IsAdministrator());
            app.LogOff();
            app.LogOn(Support.Write(Support.Database()), "Sam Standard");
            Assert.False(host.IsAdministrator());
        }
    }
}
