// Stand-in for the runtime that the shipped build injected into the insurance part (006): its
// start-up call, which only lets the code run, and its hidden-string look-up, which gives the
// string's number as decimal text instead of the string.
using System.Globalization;

namespace NorvoVo.Insurance
{
    public sealed partial class Logger
    {
        private static void RegisterInstance(object instance)
        {
        }
    }
}

namespace e
{
    internal static class StringResources
    {
        internal static object adf(int id)
        {
            return id.ToString(CultureInfo.InvariantCulture);
        }
    }
}
