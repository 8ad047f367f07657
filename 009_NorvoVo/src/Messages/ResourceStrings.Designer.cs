namespace Messages {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ResourceStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ResourceStrings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager Manager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("", typeof(ResourceStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Returns the culture used for all resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo GetResourceCulture() {
            return resourceCulture;
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static void SetResourceCulture(global::System.Globalization.CultureInfo value) {
            resourceCulture = value;
        }
        
        internal static string GetString0() {
            return Manager.GetString("FFWName", resourceCulture);
        }
        
        internal static string GetString42() {
            return Manager.GetString("PTName", resourceCulture);
        }
        
        internal static string GetString86() {
            return Manager.GetString("IRName", resourceCulture);
        }
        
        internal static string GetString130() {
            return Manager.GetString("PluginName", resourceCulture);
        }
        
        internal static string GetString174() {
            return Manager.GetString("PluginDescription", resourceCulture);
        }
        
        internal static string GetString218() {
            return Manager.GetString("PluginSupport", resourceCulture);
        }
        
        internal static string GetString268() {
            return Manager.GetString("PluginVersion", resourceCulture);
        }
        
        internal static string GetString310() {
            return Manager.GetString("URLGithub", resourceCulture);
        }
        
        internal static string GetString398() {
            return Manager.GetString("ProgramName", resourceCulture);
        }
        
        internal static string GetString452() {
            return Manager.GetString("ImportMenu", resourceCulture);
        }
        
        internal static string GetString508() {
            return Manager.GetString("WelcomeLayouts", resourceCulture);
        }
        
        internal static string GetString566() {
            return Manager.GetString("Continue", resourceCulture);
        }
        
        internal static string GetString606() {
            return Manager.GetString("TabQuotes", resourceCulture);
        }
        
        internal static string GetString646() {
            return Manager.GetString("TabPolicies", resourceCulture);
        }
        
        internal static string GetString678() {
            return Manager.GetString("TabSchema", resourceCulture);
        }
        
        internal static string GetString714() {
            return Manager.GetString("SearchLayouts", resourceCulture);
        }
        
        internal static string GetString756() {
            return Manager.GetString("HtmlUnitAgilityPackInitFailed", resourceCulture);
        }
        
        internal static string GetString800() {
            return Manager.GetString("NoDatabaseConnection", resourceCulture);
        }
        
        internal static string GetString840() {
            return Manager.GetString("SelectElementIsNotValid", resourceCulture);
        }
        
        internal static global::System.Drawing.Bitmap GetBitmap874() {
            object obj = Manager.GetObject("Image1", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        internal static global::System.Drawing.Bitmap GetBitmap896() {
            object obj = Manager.GetObject("Image2", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
}
