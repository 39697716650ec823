// Stand-in for the maker's licence server, which cannot be reached from here. It runs in the
// program on this machine and refuses every activation, so no licence is ever issued.
namespace LicenseServer
{
    public static class LicenseService
    {
        /// <summary>
        /// Answers an activation request for the product with the given key.
        /// </summary>
        public static string Activate(string product, string key)
        {
            return "Activation refused: the licence server did not accept the key \"" + key + "\".";
        }
    }
}
