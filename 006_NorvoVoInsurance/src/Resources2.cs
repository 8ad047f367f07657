using System.Drawing;

namespace NorvoVo.Insurance
{
    internal static class Resources2
    {
        /// <summary>
        /// The import commands' icons: blank placeholders.
        /// </summary>
        internal static class ResourceProvider
        {
            internal static Icon GetFormIcon()
            {
                return Blank();
            }

            internal static Icon GetAlternateFormIcon()
            {
                return Blank();
            }

            private static Icon Blank()
            {
                using (Bitmap bitmap = new Bitmap(16, 16))
                    return Icon.FromHandle(bitmap.GetHicon());
            }
        }
    }
}
