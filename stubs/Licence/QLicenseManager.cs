// Stand-in for the licence manager that the shipped build linked against. It is not the real
// licence check: it holds no keys, reads no settings and always refuses, so every licensed path of
// the add-in stays closed here. Nothing may make it accept.
namespace NorvoVo.Lic
{
    public sealed class QLicenseManager
    {
        private static readonly QLicenseManager instance = new QLicenseManager();

        private QLicenseManager()
        {
        }

        public static QLicenseManager GetInstance
        {
            get { return instance; }
        }

        public void Initialize()
        {
        }

        public bool IsLicenseActivated()
        {
            return false;
        }
    }
}
