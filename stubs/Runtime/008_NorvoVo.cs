// Stand-in for the runtime that the shipped build injected into QuickNotes (008): its start-up
// calls, which only let the code run, and its hidden-string look-up, which gives the string's
// number as decimal text instead of the string.
using System.Globalization;

namespace NorvoVo.QuickNotes
{
    public partial class QuickNotes
    {
        private static void AmIValid(object instance)
        {
        }
    }

    public partial class ucQuickNotesConfig
    {
        private static void InitializeInstance(object instance)
        {
        }
    }
}

namespace App.Startup
{
    internal static class StaticInitializer
    {
        internal static void Warmup()
        {
        }
    }
}

namespace e
{
    internal static class ResourceLookup
    {
        internal static object sm(int id)
        {
            return id.ToString(CultureInfo.InvariantCulture);
        }
    }
}
