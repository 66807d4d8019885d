/*
 * Base for key server items that carry key material: a public key, an encrypted private key,
 * encrypted AES and wrapping keys, and a map of further encrypted keys. The parsing constructor
 * reads these from the response dictionary after the base has handled id, href and $id. IsUser
 * tells items apart by their href.
 */
namespace Rentevia.Core.KeyServer.Json
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Fenvivia.Common;

    public abstract class KeyServerKeyHolder : KeyServerBaseItem
    {
        /// <summary>
        /// These are the field names shared by every key holder, and KeyServerGroup also uses them
        /// when writing itself back.
        /// </summary>
        public const string AES_KEY_JSON_KEY = "aesKey";
        public const string KEYS_JSON_KEY = "keys";
        public const string PRIVATE_KEY_JSON_KEY = "privateKey";
        public const string PUBLIC_KEY_JSON_KEY = "publicKey";
        public const string WRAPPING_KEY_JSON_KEY = "wrappingKey";
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string publicKey;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string encryptedPrivateKey;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string encryptedAesKey;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string encryptedWrappingKey;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Dictionary<string, string> encryptedKeys;

        /// <summary>
        /// Items built locally start with an empty key map rather than null.
        /// </summary>
        protected KeyServerKeyHolder()
        {
            EncryptedKeys = new Dictionary<string, string>();
        }

        protected KeyServerKeyHolder(Dictionary<string, object> dictionary, Dictionary<int?, KeyServerBaseItem> instanceStore)
            : base(dictionary, instanceStore)
        {
            PublicKey = (string) dictionary.Get(KeyServerKeyHolder.PUBLIC_KEY_JSON_KEY);
            EncryptedPrivateKey = (string) dictionary.Get(KeyServerKeyHolder.PRIVATE_KEY_JSON_KEY);
            EncryptedAesKey = (string) dictionary.Get(KeyServerKeyHolder.AES_KEY_JSON_KEY);
            // All four string casts pass a null through but throw if the parsed value is not a
            // string.
            EncryptedWrappingKey = (string) dictionary.Get(KeyServerKeyHolder.WRAPPING_KEY_JSON_KEY);
            Dictionary<string, object> encyptedKeyDictionary = (Dictionary<string, object>) dictionary.Get(KeyServerKeyHolder.KEYS_JSON_KEY);
            // A missing or null "keys" object gives an empty map instead of null.
            if (encyptedKeyDictionary != null)
            {
                // Each value must be a string or null; otherwise the cast in the value selector
                // throws InvalidCastException.
                EncryptedKeys = encyptedKeyDictionary.SafeToDictionary(kvp => kvp.Key, kvp => (string) kvp.Value);
            }
            else
            {
                EncryptedKeys = new Dictionary<string, string>();
            }
        }

        public string PublicKey
        {
            get
            {
                return publicKey;
            }

            set
            {
                publicKey = value;
            }
        }

        public string EncryptedPrivateKey
        {
            get
            {
                return encryptedPrivateKey;
            }

            set
            {
                encryptedPrivateKey = value;
            }
        }

        public string EncryptedAesKey
        {
            get
            {
                return encryptedAesKey;
            }

            set
            {
                encryptedAesKey = value;
            }
        }

        public string EncryptedWrappingKey
        {
            get
            {
                return encryptedWrappingKey;
            }

            set
            {
                encryptedWrappingKey = value;
            }
        }

        public Dictionary<string, string> EncryptedKeys
        {
            get
            {
                return encryptedKeys;
            }

            set
            {
                encryptedKeys = value;
            }
        }

        /// <summary>
        /// An item counts as a user only through its href, so items built locally, which have no
        /// href, never do.
        /// </summary>
        public bool IsUser
        {
            get
            {
                // A null Href gives false, and Contains compares ordinally and case-sensitively.
                bool isUser = Href != null && Href.Contains(p.es(1621397550));
                return isUser;
            }
        }
    }
}
