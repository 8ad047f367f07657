// Stand-in for the start-up call that the shipped build injected into the title changer (011). It
// only lets the code run.
namespace NorvoVo.Plugin
{
    public partial class TitleChanger
    {
        private static void RegisterInstance(object instance)
        {
        }
    }
}
