using Services.Definitions;
using Stubs.Registration;

namespace Services.Utils
{
    /// <summary>
    /// The licence check. Only the registration server can answer Active.
    /// </summary>
    public class SubscriptionUtils
    {
        private const string RegistrationKeyValueName = "RegistrationKey";

        /// <summary>
        /// Checks key with the registration server (REG_URL_BASE + AUTH_SCRIPT): Active when it
        /// accepts the key, Invalid when it refuses. isNewKey is true for a key the user has just
        /// entered; when false, an empty key stands for the key stored under the program's
        /// registry key. With no key at all the answer is NotRegistered and the server is not asked.
        /// </summary>
        public RegistrationResponseTypes getRegistrationStatus(string key, bool isNewKey)
        {
            if (string.IsNullOrEmpty(key) && !isNewKey)
            {
                key = RegistryUtils.GetRegistryKeyValue<string>(RegistrationKeyValueName, true);
            }
            if (string.IsNullOrEmpty(key))
            {
                return RegistrationResponseTypes.NotRegistered;
            }
            return RegistrationServer.Authenticate(Constants.REG_URL_BASE + Constants.AUTH_SCRIPT, key)
                ? RegistrationResponseTypes.Active
                : RegistrationResponseTypes.Invalid;
        }
    }
}
