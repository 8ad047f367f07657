// Stand-in for the runtime that the shipped build injected into the address part (002): its
// start-up call, which only lets the code run, and its hidden-string look-up, which gives the
// string's number as decimal text instead of the string.
using System.Globalization;

namespace NorvoVo.AddressGlobal
{
    public partial class AddressTable
    {
        private static void InitializeInstance(object instance)
        {
        }
    }

    internal static class StringResources
    {
        internal static object pf(int id)
        {
            return id.ToString(CultureInfo.InvariantCulture);
        }
    }
}
