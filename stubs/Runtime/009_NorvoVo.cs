// Stand-in for the runtime that the shipped build injected into the schema import (009): its
// start-up call, which only lets the code run, and its hidden-string look-up, which gives the
// string's number as decimal text instead of the string.
using System.Globalization;

namespace NorvoVo.SchemaImport
{
    public partial class ucSchemaImport
    {
        private static void gd(object instance)
        {
        }
    }
}

namespace d
{
    internal static class ResourceStrings
    {
        internal static string oq(int id)
        {
            return id.ToString(CultureInfo.InvariantCulture);
        }
    }
}
