/*
 * Prompts the user to switch to a layout whose name starts with "Service" whenever the host's
 * current view changes, and keeps their choices as settings. After logon, and only if the license
 * is activated, InitializeUI loads the settings from the workgroup's supplemental folder, fills
 * the settings page checkboxes and subscribes lui_CurrentViewChanged. The handler, the checkboxes
 * and OnSave all share one conf object, in which each checkbox is the inverse of a
 * DontAskForLayoutChange flag. Answering "never ask again" in the prompt saves straight to disk,
 * and OnSave writes back whatever the checkboxes hold.
 */
namespace NorvoVo.IconChanger
{
    using Act.Framework.SupplementalFiles;
    using Act.UI;
    using Act.UI.Designer.Layout;
    using Act.UI.LayoutDesigner;
    using NorvoVo.Lic;
    using NorvoVo.Plugin;
    using ConfigStorage;
    using System;
    using System.Windows.Forms;

    public class LayoutManager : CPlugin
    {
        /// <summary>
        /// Settings page control; it is created in the constructor, so ConfigurationInterface
        /// returns it even before logon.
        /// </summary>
        private ucLayoutChecker ucLC;
        private string sCaption;

        /// <summary>
        /// Store created in InitializeUI and used by the view handler to persist "never ask again"
        /// answers.
        /// </summary>
        private ConfigFileStore configStore;
        /// <summary>
        /// Stays null until InitializeUI reaches its load step, so the handler and OnSave depend on
        /// that call having succeeded.
        /// </summary>
        private ConfigurationItem conf;
        /// <summary>
        /// Makes the scan for a Service contact layout run at most once per instance, so a layout
        /// added later goes unnoticed until a new instance.
        /// </summary>
        private bool bLayoutsChecked = false;
        /// <summary>
        /// Decided from contact layouts only, yet it gates the prompt for all four view types.
        /// </summary>
        private bool bServiceLayoutFound = false;

        /// <summary>
        /// Picks a branch from the view name, stops if the user opted out or a Service layout is
        /// already current, otherwise asks and on Yes applies the first Service layout of that
        /// type.
        /// </summary>
        private void lui_CurrentViewChanged(object sender, EventArgs e)
        {
            LayoutFileInfo[] layouts;
            DialogResult dialogueResult;

            if (!bLayoutsChecked)
            {
                // Only act when the expected layouts are available at all
                layouts = ActApp.UILayoutDesignerManager.GetAvailableLayouts(LayoutType.ltContact);
                for (int i = 0; i < layouts.Length; i++)
                {
                    if (layouts[i].layoutName.StartsWith("Service"))
                    {
                        bServiceLayoutFound = true;
                        break;
                    }
                }
                bLayoutsChecked = true;
            }
            // With no Service contact layout, no view ever prompts.
            if (!bServiceLayoutFound) return;

            LayoutCheckMessageBox message = new LayoutCheckMessageBox();
            message.SetMessage("Expected layout couldn't be found.");

            // The current active form has changed, find out what it is
            if (ActApp.CurrentViewName.ToLower().Contains("contact"))
            {
                if (conf.DontAskForLayoutChangeContact) return;
                // The correct layout is already shown
                if (ActApp.UILayoutDesignerManager.GetCurrentLayout(LayoutType.ltContact).layoutName.StartsWith("Service")) return;
                dialogueResult = message.ShowDialog();
                // Runs before the Yes check, so ticking "never ask again" and then declining still
                // stops later prompts for this type.
                if (message.GetNeverAskAgain)
                {
                    conf.DontAskForLayoutChangeContact = true;
                    configStore.SaveConfiguration(conf);
                }
                if (dialogueResult != DialogResult.Yes) return;
                // Layouts are fetched again and the first name starting with "Service" wins. If
                // none matches, the method returns without changing anything.
                layouts = ActApp.UILayoutDesignerManager.GetAvailableLayouts(LayoutType.ltContact);
                for (int i = 0; i < layouts.Length; i++)
                {
                    if (layouts[i].layoutName.StartsWith("Service"))
                    {
                        // set the new layout
                        ActApp.UILayoutDesignerManager.SetCurrentLayout(layouts[i]);
                        return;
                    }
                }
            }
            else if (ActApp.CurrentViewName.ToLower().Contains("company"))
            {
                // The company, group and opportunity branches repeat the contact logic with their
                // own flag and layout type. The earlier scan does not guarantee that a Service
                // layout of these types exists.
                if (conf.DontAskForLayoutChangeCompany) return;
                // The correct layout is already shown
                if (ActApp.UILayoutDesignerManager.GetCurrentLayout(LayoutType.ltCompany).layoutName.StartsWith("Service")) return;
                dialogueResult = message.ShowDialog();
                if (message.GetNeverAskAgain)
                {
                    conf.DontAskForLayoutChangeCompany = true;
                    configStore.SaveConfiguration(conf);
                }
                if (dialogueResult != DialogResult.Yes) return;
                layouts = ActApp.UILayoutDesignerManager.GetAvailableLayouts(LayoutType.ltCompany);
                for (int i = 0; i < layouts.Length; i++)
                {
                    if (layouts[i].layoutName.StartsWith("Service"))
                    {
                        // set the new layout
                        ActApp.UILayoutDesignerManager.SetCurrentLayout(layouts[i]);
                        return;
                    }
                }
            }
            else if (ActApp.CurrentViewName.ToLower().Contains("group"))
            {
                if (conf.DontAskForLayoutChangeGroup) return;
                // The correct layout is already shown
                if (ActApp.UILayoutDesignerManager.GetCurrentLayout(LayoutType.ltGroup).layoutName.StartsWith("Service")) return;
                dialogueResult = message.ShowDialog();
                if (message.GetNeverAskAgain)
                {
                    conf.DontAskForLayoutChangeGroup = true;
                    configStore.SaveConfiguration(conf);
                }
                if (dialogueResult != DialogResult.Yes) return;
                layouts = ActApp.UILayoutDesignerManager.GetAvailableLayouts(LayoutType.ltGroup);
                for (int i = 0; i < layouts.Length; i++)
                {
                    if (layouts[i].layoutName.StartsWith("Service"))
                    {
                        // set the new layout
                        ActApp.UILayoutDesignerManager.SetCurrentLayout(layouts[i]);
                        return;
                    }
                }
            }
            else if (ActApp.CurrentViewName.ToLower().Contains("opportunity"))
            {
                if (conf.DontAskForLayoutChangeOpportunity) return;
                // The correct layout is already shown
                if (ActApp.UILayoutDesignerManager.GetCurrentLayout(LayoutType.ltOpportunity).layoutName.StartsWith("Service")) return;
                dialogueResult = message.ShowDialog();
                if (message.GetNeverAskAgain)
                {
                    conf.DontAskForLayoutChangeOpportunity = true;
                    configStore.SaveConfiguration(conf);
                }
                if (dialogueResult != DialogResult.Yes) return;
                layouts = ActApp.UILayoutDesignerManager.GetAvailableLayouts(LayoutType.ltOpportunity);
                for (int i = 0; i < layouts.Length; i++)
                {
                    if (layouts[i].layoutName.StartsWith("Service"))
                    {
                        // set the new layout
                        ActApp.UILayoutDesignerManager.SetCurrentLayout(layouts[i]);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// InitializeUI and the view handler read this, so it must be set before OnActLogon runs.
        /// </summary>
        public Act.UI.ActApplication ActApp { get; set; }

        public string Name
        {
            get { return GIInformation.PluginName; }
        }
        public string Description
        {
            get { return GIInformation.PluginDescription; }
        }

        public string Author
        {
            get { return GIInformation.PluginAuthor; }
        }

        public string Version
        {
            get { return GIInformation.PluginVersion; }
        }

        /// <summary>
        /// This user control is displayed on the configuration form of the product.
        /// </summary>
        public UserControl ConfigurationInterface
        {
            //This is the UserControl that will be displayed to the user to show all the plugin's options
            get { return this.ucLC; }
        }
        /// <summary>
        /// Returns a folder path, not a file name, always ending in a backslash: "C:\Data\Other"
        /// becomes "C:\Data\Other\".
        /// </summary>
        private String GetConfigurationFilename()
        {
            String configFile = "";
            configFile = ActApp.ActFramework.SupplementalFileManager.Workgroup.GetTypePath(SupplementalType.stOther, true);
            if (!configFile.EndsWith("\\"))
                configFile = string.Concat(configFile, "\\");
            return configFile;
        }

        public void Dispose()
        {
            // There's not really anything to do here.
        }

        /// <summary>
        /// A ticked checkbox means "ask", so each flag is stored as its negation. If conf is still
        /// null, the first assignment throws, the error is shown and false is returned. Returns
        /// true only when the save completed.
        /// </summary>
        public bool OnSave()
        {
            try
            {
                // Builds a separate store on the same folder that configStore uses.
                var jsonManager = new ConfigFileStore(GetConfigurationFilename());

                // Now update them from the configuration window.
                conf.DontAskForLayoutChangeContact = !ucLC.ckbContact.Checked;
                conf.DontAskForLayoutChangeGroup = !ucLC.ckbGroup.Checked;
                conf.DontAskForLayoutChangeCompany = !ucLC.ckbCompany.Checked;
                conf.DontAskForLayoutChangeOpportunity = !ucLC.ckbOpportunity.Checked;

                // And write it all back to disk
                jsonManager.SaveConfiguration(conf);

                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show("Unexpected error saving configuration file: " + e.Message, Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return false;
        }

        public LayoutManager()
        {
            this.ucLC = new ucLayoutChecker();
            // Used as the title of error boxes shown by InitializeUI.
            this.sCaption = @"Act! 14 Layout Manager";
        }

        /// <summary>
        /// Any failure is reported in a message box. If it happens before the subscription at the
        /// end, view changes are never handled.
        /// </summary>
        public void InitializeUI()
        {
            try
            {
                configStore = new ConfigFileStore(GetConfigurationFilename());

                // A null result means no saved settings, and the defaults of a new
                // ConfigurationItem are used instead.
                conf = (ConfigurationItem)configStore.LoadConfiguration();
                if (conf != null)
                {
                    ucLC.ckbContact.Checked = !conf.DontAskForLayoutChangeContact;
                    ucLC.ckbGroup.Checked = !conf.DontAskForLayoutChangeGroup;
                    ucLC.ckbCompany.Checked = !conf.DontAskForLayoutChangeCompany;
                    ucLC.ckbOpportunity.Checked = !conf.DontAskForLayoutChangeOpportunity;
                }
                else
                {
                    conf = new ConfigurationItem();

                    ucLC.ckbContact.Checked = !conf.DontAskForLayoutChangeContact;
                    ucLC.ckbGroup.Checked = !conf.DontAskForLayoutChangeGroup;
                    ucLC.ckbCompany.Checked = !conf.DontAskForLayoutChangeCompany;
                    ucLC.ckbOpportunity.Checked = !conf.DontAskForLayoutChangeOpportunity;
                }


                // Removing the handler first means repeated calls leave exactly one subscription,
                // so the user is not prompted twice per view change.
                ActApp.CurrentViewChanged -= lui_CurrentViewChanged;
                ActApp.CurrentViewChanged += new System.EventHandler(lui_CurrentViewChanged);
            }
            catch (System.Exception e)
            {
                MessageBox.Show(e.Message, sCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return;
        }

        /// <summary>
        /// Without an activated license, InitializeUI never runs: conf stays null and no view
        /// handler is attached.
        /// </summary>
        public void OnActLogon()
        {
            //Place here initialization code that requires access to the product resources after log-in
            if (!QLicenseManager.GetInstance.IsLicenseActivated()) return;
            InitializeUI();
        }
    }
}
