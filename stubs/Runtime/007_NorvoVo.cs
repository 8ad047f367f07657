// Stand-in for the hidden-string look-up that the shipped build injected into the layout manager
// (007): it gives the string's number as decimal text instead of the string.
using System.Globalization;

namespace d
{
    internal static class StringTable
    {
        internal static object jq(int id)
        {
            return id.ToString(CultureInfo.InvariantCulture);
        }
    }
}
