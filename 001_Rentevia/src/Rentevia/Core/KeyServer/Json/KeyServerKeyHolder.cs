using System.Collections.Generic;

using Fenvivia.Common;

namespace Rentevia.Core.KeyServer.Json
{
    /**
     * Simple extension class for all key server JSON objects that contain
     * a set of keys (private, public, AES key and/or wrapping key).
     */
    public abstract class KeyServerKeyHolder : KeyServerBaseItem
    {
        /// <summary>
        /// The constructor reads these same names as literals, so a rename must change both places.
        /// </summary>
        public const string AES_KEY_JSON_KEY = "aesKey";
        public const string KEYS_JSON_KEY = "keys";
        public const string PRIVATE_KEY_JSON_KEY = "privateKey";
        public const string PUBLIC_KEY_JSON_KEY = "publicKey";
        public const string WRAPPING_KEY_JSON_KEY = "wrappingKey";
        /// <summary>
        /// Part of the type of every key holder that is a user.
        /// </summary>
        public const string USER_KEY_CONTAINS_IDENTIFIER = "user";

        public string PublicKey { get; set; }
        public string EncryptedPrivateKey { get; set; }
        public string EncryptedAesKey { get; set; }
        public string EncryptedWrappingKey { get; set; }
        public Dictionary<string, string> EncryptedKeys { get; set; }

        /// <summary>
        /// This is false when Href is null, and true only when Href contains the users path.
        /// </summary>
        public bool IsUser => Href?.Contains("/api/v1/users/") == true;

        /// <summary>
        /// EncryptedKeys is never null after construction, so callers can enumerate it without a
        /// check.
        /// </summary>
        protected KeyServerKeyHolder()
        {
            EncryptedKeys = new Dictionary<string, string>();
        }

        /// <summary>
        /// The direct casts throw if a key field holds a non-string value. A missing field leaves
        /// the property null.
        /// </summary>
        protected KeyServerKeyHolder(Dictionary<string, object> dictionary, Dictionary<int?, KeyServerBaseItem> instanceStore) : base(dictionary, instanceStore)
        {
            PublicKey = (string)dictionary.Get("publicKey");
            EncryptedPrivateKey = (string)dictionary.Get("privateKey");
            EncryptedAesKey = (string)dictionary.Get("aesKey");
            EncryptedWrappingKey = (string)dictionary.Get("wrappingKey");

            // Entries in "keys" whose values are not strings are kept with null values.
            var encryptedKeys = (Dictionary<string, object>)dictionary.Get("keys");
            // retain non-existence as empty dictionary for backwards-compatibility
            EncryptedKeys = encryptedKeys != null ? encryptedKeys.SafeToDictionary((arg) => arg.Key, (arg) => arg.Value as string) : new Dictionary<string, string>();
        }
    }
}
