using Rentevia.Core.KeyServer.Json;

namespace Rentevia.Core
{
    /// <summary>
    /// Names shared by the key-server records: the JSON keys of a user's fields and the form of a
    /// key holder id.
    /// </summary>
    public static class CoreConstants
    {
        public const string ID_JSON_KEY = KeyServerBaseItem.ID_JSON_KEY;
        public const string FIRST_NAME_JSON_KEY = KeyServerUser.FIRSTNAME_JSON_KEY;
        public const string LAST_NAME_JSON_KEY = KeyServerUser.LASTNAME_JSON_KEY;
        public const string EMAIL_JSON_KEY = KeyServerUser.EMAIL_JSON_KEY;
        public const string COUNTRY_JSON_KEY = KeyServerUser.COUNTRY_JSON_KEY;
        public const string LANGUAGE_JSON_KEY = KeyServerUser.LANGUAGE_JSON_KEY;
        public const string ORGANIZATION_KEY_JSON_KEY = KeyServerUser.ORGANIZATION_KEY_JSON_KEY;
        public const string PUBLIC_KEY_JSON_KEY = KeyServerKeyHolder.PUBLIC_KEY_JSON_KEY;
        public const string ENCRYPTED_PRIVATE_KEY_JSON_KEY = KeyServerKeyHolder.PRIVATE_KEY_JSON_KEY;
        public const string ENCRYPTED_AES_KEY_JSON_KEY = KeyServerKeyHolder.AES_KEY_JSON_KEY;
        public const string ENCRYPTED_WRAPPING_KEY_JSON_KEY = KeyServerKeyHolder.WRAPPING_KEY_JSON_KEY;
        public const string ENCRYPTED_KEYS_JSON_KEY = KeyServerKeyHolder.KEYS_JSON_KEY;

        /// <summary>
        /// A key holder id: letters, digits, '-' and '_'.
        /// </summary>
        public const string PersonIdRegex = "^[A-Za-z0-9_-]+$";
    }
}
