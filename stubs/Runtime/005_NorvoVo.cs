// Stand-in for the hidden-string look-up that the shipped build injected into the icon changer
// (005): it gives the string's number as decimal text instead of the string.
using System.Globalization;

namespace d
{
    internal static class ResourceStrings
    {
        internal static string je(int id)
        {
            return id.ToString(CultureInfo.InvariantCulture);
        }
    }
}
