/*
 * Adds this add-in's entries to the Act! Tools command bar and starts its plugins. OnLoad stores
 * the Act! application and subscribes to its logon and logoff events. After each logon, the
 * handler adds a root button and checks the license, then registers menu commands, loads plugins
 * into the static pluginServices and calls each plugin's logon hook. At logoff the root control is
 * removed, so the next logon builds it again. Sub-items find their parent menu by cutting their
 * command name at its last Resources.Priority2.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Security;

using Act.UI;
using Act.UI.Core;
using Act.Framework.Roles;
using Act.Framework.Users;

using NorvoVo.Lic;
using NorvoVo.Host.Structures;


namespace NorvoVo.Host
{
    #region class: MainClass

    /// <summary>
    /// Act! add-in entry point. The handler methods read the static fields, so OnLoad must run
    /// before any of them.
    /// </summary>
    public class MainClass : IPlugin
    {
        #region Fields (3)

        /// <summary>
        /// Static, so command handlers and dialogs all see one instance. It is null until a logon
        /// reaches plugin loading.
        /// </summary>
        internal static PluginServices pluginServices;
        internal static int majorVersion;
        /// <summary>
        /// Set once in OnLoad; every other method dereferences it.
        /// </summary>
        private static ActApplication _ActApp;

        #endregion Fields

        #region Public Methods (2)

        /// <summary>
        ///     Called when Act! starts up.
        /// </summary>
        /// <param name="_actApp">Act! Application</param>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        
        public void OnLoad(ActApplication _actApp)
        {
            // Stored before the subscriptions below because both handlers use _ActApp.
            _ActApp = _actApp;
            // Menus are built per logon, not here, because BeforeLogoff removes them.
            _ActApp.AfterLogon += new EventHandler(mainClassFileActApp);
            _ActApp.BeforeLogoff += new EventHandler(ActApp_BeforeLogoff);
        }

        /// <summary>
        ///     Called when Act! unloads the add-in.  This may be due to Act! shutting down
        ///     or the user turning off the add-on.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
       
        public void OnUnLoad()
        {
        }

        #endregion Public Methods

        #region Private Methods (14)

        /// <summary>
        /// Runs after each logon. The outer catch swallows any failure, and the finally block still
        /// adds the About entry.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
       
        private void mainClassFileActApp(object sender, EventArgs e)
        {
            try
            {
                // The root button must exist before any sub-item, because AddShowHideToolGroupCmd
                // finds its parent control by command name.
                AddToolsGroupButton(Resources.Help_Online_Sub, "", Resources.ActCmd_Root, null, null);

                #region Licensing
                // If the license is not activated, or the check throws, the Customize control is
                // removed if present and the handler returns. The finally block still runs, so
                // About is added even when unlicensed.
                try
                {
                    QLicenseManager licenseManager = QLicenseManager.GetInstance;
                    licenseManager.Initialize();
                    if (licenseManager.IsLicenseActivated() == false)
                    {
                        Act_OnShowHideToolsGroup_Method(Resources.ActCmd_Customize);
                        return;
                    }
                }
                catch
                {
                    Act_OnShowHideToolsGroup_Method(Resources.ActCmd_Customize);
                    return;
                }
                #endregion Licensing
                
                // Command names are built as root plus suffix. The part before the last
                // Resources.Priority2 names the parent control.
                AddShowHideToolGroupCmd(Resources.ActCmd_Root + "more_help" + ".about", Resources.Help_Online_Appearance_Get, null, false, new CommandHandler(Act_OnCustomDataFile_Hander), false);
                AddShowHideToolGroupCmd(Resources.ActCmd_Customize, Resources.ToolsMenu_1, null, true, new CommandHandler(Act_OnCustomize_Hander), false);

                #region Load Plugins
                string workDir;
                try
                {
                    // Failure to build or create the folder is ignored, and loading continues.
                    workDir = AppDomain.CurrentDomain.BaseDirectory + Resources.PluginsFolder;
                    if (!Directory.Exists(workDir))
                        Directory.CreateDirectory(workDir);
                }
                catch
                {
                }

                string[] VerNo;
                try
                {
                    // A non-numeric first part makes int.Parse throw; the exception is caught and
                    // majorVersion is left unchanged.
                    VerNo = _ActApp.ProductVersion.Split(new char[] { '.' });
                    if (!string.IsNullOrEmpty(VerNo[0]))
                        majorVersion = int.Parse(VerNo[0]);
                }
                catch
                {
                }
                #endregion Load Plugins

                try
                {
                    // pluginServices is static and is replaced on every logon, so the setup and
                    // customize dialogs always get the current instance. The plugins of an earlier
                    // logon are closed first.
                    if (pluginServices != null)
                        pluginServices.ClosePlugins();
                    pluginServices = new PluginServices(_ActApp);
                    pluginServices.FindPlugins();
                }
                catch
                {
                }

                // The Config entry is added only for users whose role ID equals the administrator
                // role ID. Passing true places it at position 999.
                if (IsAdministrator())
                {
                    AddShowHideToolGroupCmd(Resources.ActCmd_Root + ".config", Resources.Config_Sub, null, false, new CommandHandler(Act_OnConfig_Hander), true);
                }


                // Create plugins menu
                foreach (AvailablePlugin P in pluginServices.AvailablePlugins)
                {
                    try
                    {
                        // Each plugin gets the application before its logon hook runs. A failing
                        // plugin is skipped without stopping the others.
                        P.Instance.ActApp = _ActApp;
                        P.Instance.OnActLogon();
                    }
                    catch
                    {
                    }
                }
                _ActApp.CurrentViewChanged += new EventHandler(_ActApp_CurrentViewChanged);                
                return;
            }
            catch
            {
                return;
            }
            finally
            {
                // Runs on every exit path of the try block, including the license returns and
                // swallowed exceptions.
                AddShowHideToolGroupCmd(Resources.ActCmd_Root + Resources.About_Cmd, Resources.ShowHideToolsGroup_Registry, null, true, new CommandHandler(Act_OnHelp_Hander), false);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Act_OnHelp_Hander(string e)
        {
            new AboutForm().ShowDialog();
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
       
        private void Act_OnCustomDataFile_Hander(string e)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Act_OnCustomize_Hander(string e)
        {
            // pluginServices is passed by ref, so the dialog can replace the static instance
            // itself.
            new frmCustomize(ref pluginServices).ShowDialog();
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
       
        public Boolean IsAdministrator()
        {
            // Compares role IDs rather than role objects.
            if (_ActApp.ActFramework.CurrentUser.Role.RoleID != _ActApp.ActFramework.Roles.Role_Administrator.RoleID)
                return false;
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void _ActApp_CurrentViewChanged(object sender, EventArgs e)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Act_OnConfig_Hander(string e)
        {
            SetupForm _setupForm = new SetupForm();
            // The setup form gets the instance loaded at the latest logon.
            _setupForm.HostServices = pluginServices;
            _setupForm.ShowDialog();
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ActApp_BeforeLogoff(object sender, EventArgs args)
        {
            // Removes the root control from the Tools bar. Registered commands are not revoked
            // here; AddShowHideToolGroupCmd revokes a leftover command before registering it
            // again.
            Act_OnShowHideToolsGroup_Method(Resources.ActCmd_Root);
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Act_OnShowHideToolsGroup_Method(string e)
        {
            try
            {
                // Any exception is ignored, including a missing command bar or control, so the
                // call does nothing when lookup fails.
                CommandBarControl CBBC = (CommandBarControl)_ActApp.Explorer.CommandBarCollection[Resources.CommandBar_Tools].ControlCollection.Find(e);
                _ActApp.Explorer.CommandBarCollection[Resources.CommandBar_Tools].ControlCollection.Remove(CBBC);
            }
            catch
            {
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddToolsGroupButton(string caption, string toolTip, string commandName, Image image, Image largeImage)
        {
            // The parent is set to the Tools collection before the button is added to it.
            CommandBarButton commandBarButton = new CommandBarButton(caption, toolTip, null, commandName, image, largeImage);
            commandBarButton.Parent = _ActApp.Explorer.CommandBarCollection[Resources.CommandBar_Tools].ControlCollection;
            _ActApp.Explorer.CommandBarCollection[Resources.CommandBar_Tools].ControlCollection.Add(commandBarButton);
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddShowHideToolGroupCmd(string commandName, string menuName, Icon icon, bool hasSeparator, CommandHandler h, bool showHidePluginName = false)
        {
            CommandBarControl CB_Sub = null;
            CommandBarButton commandBarButton = null;

            // Any failure in the steps below is swallowed, and the command is then simply not
            // added.
            try
            {
                // A control already listed under this name is removed, and its command revoked,
                // before re-registering. This keeps a repeated logon from adding a duplicate.
                if (commandAvailable(commandName))
                    RemoveOfficialCommandBarMenuItem(commandName);

                // The parent is the Tools control named by the command name up to its last
                // Resources.Priority2. If the name has none, Substring throws and the catch skips
                // the command.
                CB_Sub = (CommandBarControl)_ActApp.Explorer.CommandBarCollection[Resources.CommandBar_Tools].ControlCollection[findCharByName(commandName)];
                commandBarButton = new CommandBarButton(menuName, menuName, null, commandName, null, null);

                // Shown with its image on both the button and the menu.
                commandBarButton.DisplayStyle = CommandBarControl.ItemDisplayStyle.ImageOnButtonAndMenu;

                if (icon != null)
                    commandBarButton.Icon = icon;

                commandBarButton.HasSeparator = hasSeparator;

                // The handler is registered under the same name the button carries, which links
                // the menu click to h.
                _ActApp.RegisterCommand(commandName, new CommandHandler(h), default(RegisterType));

                // True puts the item at position 999; false uses the default placement.
                if (showHidePluginName)
                    CB_Sub.AddSubItem(commandBarButton, 999);
                else
                    CB_Sub.AddSubItem(commandBarButton);
            }
            catch
            {
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Boolean commandAvailable(string commandName)
        {
            // Looks only at the top level of the Tools collection, by exact name.
            if (_ActApp.Explorer.CommandBarCollection[Resources.CommandBar_Tools].ControlCollection[commandName] != null)
                return true;
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string findCharByName(string commandName)
        {
            // For a name P + Priority2 + S, where S contains no Priority2, this returns P.
            // LastIndexOf gives -1 when Priority2 is absent, and Substring then throws.
            return commandName.Substring(0, commandName.LastIndexOf(Resources.Priority2));
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RemoveOfficialCommandBarMenuItem(string commandName)
        {
            CommandBarControl CB_Sub = null;

            // The command is revoked before its menu item is taken out of the parent's sub-items.
            _ActApp.RevokeCommand(commandName);

            CB_Sub = (CommandBarControl)_ActApp.Explorer.CommandBarCollection[Resources.CommandBar_Tools].ControlCollection[commandName];
            ((CommandBarControl)_ActApp.Explorer.CommandBarCollection[Resources.CommandBar_Tools].ControlCollection[findCharByName(commandName)]).RemoveSubItem(CB_Sub);
        }

        #endregion Private Methods
    }

    #endregion class: MainClass
}
