// Stand-in for the registration server (Constants.REG_URL_BASE + Constants.AUTH_SCRIPT), which
// can't be had here. It refuses every key, so the licence check never answers Active.
namespace Stubs.Registration
{
    public static class RegistrationServer
    {
        /// <summary>
        /// Always false: no key is accepted.
        /// </summary>
        public static bool Authenticate(string url, string key)
        {
            return false;
        }
    }
}
