/*
 * Adds the id of the key holder whose public key wraps the AES key, serialized as "id". Every id
 * assigned through KeyHolderId, including ids read from JSON, must match
 * CoreConstants.PersonIdRegex, or InvalidKeyHolderIdException is thrown.
 */
using System.Text.RegularExpressions;
using Rentevia.Core;
using Newtonsoft.Json;
using Fenvivia.Common.Cryptography;

namespace Rentevia.Encryption.Keys
{
    public class EncryptedAesKeyWithKeyHolder : EncryptedAesKey, IEncryptedAesKeyWithKeyHolder
    {
        public EncryptedAesKeyWithKeyHolder()
        {
        }

        public EncryptedAesKeyWithKeyHolder(string keyHolderId, string value) : base(value)
        {
            KeyHolderId = keyHolderId;
        }

        public EncryptedAesKeyWithKeyHolder(IKeyHolder keyHolder, byte[] bytes, string value) : this(keyHolder.Id, bytes, value)
        {
        }

        public EncryptedAesKeyWithKeyHolder(string keyHolderId, byte[] bytes, string value) : base(bytes, value)
        {
            KeyHolderId = keyHolderId;
        }

        /// <summary>
        /// The base constructor builds a provider from the holder's public key and wraps the key
        /// before the id is checked and stored.
        /// </summary>
        public EncryptedAesKeyWithKeyHolder(IKeyHolder keyholder, IAesKey key) : base(CryptoServiceProviderFactory.Create(keyholder.PublicKey), key)
        {
            KeyHolderId = keyholder.Id;
        }

        [JsonIgnore] private string _keyHolderId;
        [JsonProperty("id")]
        public string KeyHolderId
        {
            get => _keyHolderId;
            set
            {
                // A null id makes Regex.IsMatch throw ArgumentNullException instead of the custom
                // exception.
                if (!Regex.IsMatch(value, Rentevia.Core.CoreConstants.PersonIdRegex)) { throw new InvalidKeyHolderIdException(value); }
                _keyHolderId = value;
            }
        }

        /// <summary>
        /// Wraps before setting the id, so an invalid id throws after key generation.
        /// </summary>
        /// <summary>
        /// What the log shows of this key to match it with a key holder: the holder's id.
        /// </summary>
        [JsonIgnore]
        public string FingerPrint => KeyHolderId;

        public void Initialize(IKeyHolder keyHolder)
        {
            base.Initialize(CryptoServiceProviderFactory.Create(keyHolder.PublicKey));
            KeyHolderId = keyHolder.Id;
        }

        public static EncryptedAesKeyWithKeyHolder Create(IKeyHolder keyHolder)
        {
            // The parameterless constructor leaves the id null until Initialize sets it.
            var key = new EncryptedAesKeyWithKeyHolder();
            key.Initialize(keyHolder);

            return key;
        }
    }
}
