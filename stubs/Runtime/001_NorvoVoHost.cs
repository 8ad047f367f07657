// Stand-in for the start-up call that the shipped build injected into the host (001). It only
// lets the code run: the injected runtime is not part of the sources.
namespace NorvoVo.Host
{
    public partial class PluginServices
    {
        private static void js(object instance)
        {
        }
    }
}
