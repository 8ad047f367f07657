namespace NorvoVo.Insurance {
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
                    resourceMan = new global::System.Resources.ResourceManager("NorvoVo.Insurance.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string CustomEntityCode {
            get {
                return ResourceManager.GetString("CustomEntityCode", resourceCulture);
            }
        }
        
        internal static string PolicyCustomEntityCode {
            get {
                return ResourceManager.GetString("PolicyCustomEntityCode", resourceCulture);
            }
        }
        
        internal static string FieldNotFound {
            get {
                return ResourceManager.GetString("FieldNotFound", resourceCulture);
            }
        }
        
        internal static string EmptyContactDescriptor {
            get {
                return ResourceManager.GetString("EmptyContactDescriptor", resourceCulture);
            }
        }
        
        internal static string ImportingData {
            get {
                return ResourceManager.GetString("ImportingData", resourceCulture);
            }
        }
        
        internal static string ErrorImporting {
            get {
                return ResourceManager.GetString("ErrorImporting", resourceCulture);
            }
        }
        
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        internal static string ER1 {
            get {
                return ResourceManager.GetString("ER1", resourceCulture);
            }
        }
    }
}
