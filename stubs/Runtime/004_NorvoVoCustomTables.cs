// Stand-in for the runtime that the shipped build injected into the custom-tables part (004):
// its start-up calls, which only let the code run, and its hidden icons, which are blank
// placeholders here. 002 and 010 use the icons through this part.
using System.Drawing;

namespace d
{
    internal static class s
    {
        internal static void fj()
        {
        }
    }
}

namespace f
{
    internal static class u
    {
        internal static void kLjw4iIsCLsZtxc4lksN0j()
        {
        }
    }
}

namespace NorvoVo.CustomTables
{
    public static class IconProvider
    {
        public static object ao()
        {
            return Blank();
        }

        public static object an()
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
