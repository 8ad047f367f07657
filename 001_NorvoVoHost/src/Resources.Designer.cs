namespace NorvoVo.Host {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("NorvoVo.Host.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string Help_Online_Sub {
            get {
                return ResourceManager.GetString("Help_Online_Sub", resourceCulture);
            }
        }

        internal static string ActCmd_Root {
            get {
                return ResourceManager.GetString("ActCmd_Root", resourceCulture);
            }
        }

        internal static string Priority2 {
            get {
                return ResourceManager.GetString("Priority2", resourceCulture);
            }
        }

        internal static string ActCmd_Customize {
            get {
                return ResourceManager.GetString("ActCmd_Customize", resourceCulture);
            }
        }

        internal static string ToolsMenu_1 {
            get {
                return ResourceManager.GetString("ToolsMenu_1", resourceCulture);
            }
        }

        internal static string Config_Sub {
            get {
                return ResourceManager.GetString("Config_Sub", resourceCulture);
            }
        }

        internal static string About_Cmd {
            get {
                return ResourceManager.GetString("About_Cmd", resourceCulture);
            }
        }

        internal static string ShowHideToolsGroup_Registry {
            get {
                return ResourceManager.GetString("ShowHideToolsGroup_Registry", resourceCulture);
            }
        }

        internal static string Help_Online_Appearance_Get {
            get {
                return ResourceManager.GetString("Help_Online_Appearance_Get", resourceCulture);
            }
        }

        internal static string CommandBar_Tools {
            get {
                return ResourceManager.GetString("CommandBar_Tools", resourceCulture);
            }
        }

        internal static string PluginsFolder {
            get {
                return ResourceManager.GetString("PluginsFolder", resourceCulture);
            }
        }
    }
}
