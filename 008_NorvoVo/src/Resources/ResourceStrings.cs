namespace Resources
{
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    internal class ResourceStrings
    {
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;

        internal ResourceStrings()
        {
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("", typeof(ResourceStrings).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Globalization.CultureInfo GetCulture()
        {
            return resourceCulture;
        }

        internal static void SetCulture(System.Globalization.CultureInfo value)
        {
            resourceCulture = value;
        }

        internal static System.Drawing.Bitmap GetBitmap()
        {
            return (System.Drawing.Bitmap)ResourceManager.GetObject(LookupString(1364), resourceCulture);
        }

        internal static string LookupString(int id)
        {
            return (string)e.ResourceLookup.sm(id);
        }
    }
}
