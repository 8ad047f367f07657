using System.Windows.Forms;
using Act.UI;

namespace NorvoVo.Plugin.Interface
{
    /// <summary>
    /// What the host reads from every plugin part. PluginServices finds a plugin class by this
    /// interface's full name.
    /// </summary>
    public interface IActPlugin
    {
        /// <summary>Set by the host when the plugin is loaded and again before OnActLogon.</summary>
        ActApplication ActApp { get; set; }

        string Name { get; }
        string Description { get; }
        string Author { get; }
        string Version { get; }

        /// <summary>The settings page shown in the Setup dialog; null shows none.</summary>
        UserControl ConfigurationInterface { get; }

        void OnActLogon();
        void InitializeUI();

        /// <summary>Stores the settings page's values when the Setup dialog is confirmed.</summary>
        bool OnSave();

        void Dispose();
    }
}

namespace NorvoVo.Plugin
{
    /// <summary>The contract every plugin part implements.</summary>
    public interface CPlugin : NorvoVo.Plugin.Interface.IActPlugin
    {
    }
}
