/*
 * Finds plugin DLLs in a Plugins folder under the application's base directory, loads each
 * assembly, and creates an instance of every public, non-abstract type that implements IActPlugin.
 * Each instance is cast to CPlugin, given the shared ActApplication and added to the
 * AvailablePlugins list. The constructor must run first, since it stores the application that
 * loading hands to plugins, and ClosePlugins later disposes the instances and empties the list.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NorvoVo.Plugin;
using NorvoVo.Plugin.Interface;
using Act.UI;
using NorvoVo.Host.Structures;

namespace NorvoVo.Host
{
    /// <summary>
    /// NorvoVo Plugin Services Wrapper
    /// </summary>
    public partial class PluginServices
    {
        #region "Data Members"
        /// <summary>
        /// Static, so all instances share it, and the most recent constructor call decides which
        /// application later-loaded plugins receive.
        /// </summary>
        private static ActApplication actApp;
        private AvailablePlugins _apPlugins;
        #endregion

        #region "Constructor"
        public PluginServices(ActApplication objActApp)
        {

            actApp = objActApp;
            _apPlugins = new AvailablePlugins();
            js(this);
        }
        #endregion

        #region "Properties and Methods"


        #region "Plugin Properties"
        /// <summary>
        /// Gets list of avaliable plugins
        /// </summary>
        public AvailablePlugins AvailablePlugins
        {
            get { return _apPlugins; }
            set { _apPlugins = value; }
        }
        #endregion

        #region "Plugin Methods"

        /// <summary>
        /// Load all available plugins
        /// </summary>
        public void FindPlugins()
        {
            String strPath = AppDomain.CurrentDomain.BaseDirectory + @"\Plugins";

            // Clearing first makes a repeated call rebuild the list instead of appending the same
            // plugins again.
            _apPlugins.Clear();
            if (Directory.Exists(strPath))
            {
                String[] strFiles = Directory.GetFiles(strPath);
                for (int i = 0; i < strFiles.Length; i++)
                {
                    string strFile = strFiles[i];
                    FileInfo oFile = new FileInfo(strFile);
                    // Equals here is an ordinal, case-sensitive comparison, so a file ending in
                    // ".DLL" is not loaded.
                    if (oFile.Extension.Equals(".dll"))
                    {
                        LoadPlugin(strFile);
                    }
                }
            }
        }

        /// <summary>
        /// Load plugin DLL
        /// </summary>
        /// <param name="strFilePath">Path to plugin DLL</param>
        private void LoadPlugin(string strFilePath)
        {
            Assembly oAssy = null;
            try
            {
                // If the file cannot be loaded as an assembly, it is skipped without any message.
                oAssy = Assembly.LoadFrom(strFilePath);
            }
            catch
            {
                return;
            }

            Type[] typAssy;
            try
            {
                typAssy = oAssy.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                // The types that did load are still searched; the rest of the scan goes on.
                typAssy = Array.FindAll(ex.Types, t => t != null);
            }
            for (int i = 0; i < typAssy.Length; i++)
            {
                try
                {
                    if (typAssy[i].IsPublic)
                    {
                        if (typAssy[i].IsAbstract) continue;
                        // The interface is matched by its full type name with case ignored.
                        Type typInterface = typAssy[i].GetInterface(
                            typeof(NorvoVo.Plugin.Interface.IActPlugin).ToString(), true);
                        if (typInterface != null)
                        {
                            AvailablePlugin apPlugin = new AvailablePlugin();
                            apPlugin.AssemblyPath = strFilePath;
                            // A type that implements the interface but cannot be cast to CPlugin
                            // throws here; the catch below reports it and the loop moves on to the
                            // next type.
                            apPlugin.Instance = (CPlugin)Activator.CreateInstance(
                                oAssy.GetType(typAssy[i].ToString()));
                            apPlugin.Instance.ActApp = PluginServices.actApp;
                            _apPlugins.Add(apPlugin);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The catch is per type, so one failing type produces a message box but does
                    // not stop the remaining types or files from loading.
                    MessageBox.Show("Error loading plugin: " + ex.ToString(),
                        global::Localization.AppInfo.lb(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        /// <summary>
        /// Unload all plugins
        /// </summary>
        public void ClosePlugins()
        {
            foreach (AvailablePlugin apPlugin in _apPlugins)
            {
                // Every listed entry received an instance during loading, so each one is disposed
                // before the list is cleared.
                apPlugin.Instance.Dispose();
                apPlugin.Instance = null;
            }
            this._apPlugins.Clear();
        }
        #endregion
        #endregion


    }
}
