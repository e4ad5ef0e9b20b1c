// Stand-in for Daldevel.LicenseManager (a licence server's key checker that can't be had here).
// It refuses every key: ExtractKey always returns null.
namespace Daldevel.LicenseManager
{
    public class License
    {
        private License()
        {
        }

        public static License ExtractKey(string aKey)
        {
            return null;
        }

        public bool Match(string aName, string aProduct, string aVersion)
        {
            return false;
        }
    }
}
