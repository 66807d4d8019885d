/*
 * Adds the id of a key holder to the encrypted AES key, written to JSON as id. The key-holder
 * constructor and Initialize build a crypto provider from the holder's PublicKey and lock the key
 * bytes with it through the base class.
 */
using Newtonsoft.Json;
using Fenvivia.Common;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Cryptography.Interfaces;
using Fenvivia.Common.IO;
using Rentevia.Core;

namespace Rentevia.Encryption.Keys
{
    public class EncryptedAesKeyWithKeyHolder : EncryptedAesKey, IEncryptedAesKeyWithKeyHolder
    {
        public EncryptedAesKeyWithKeyHolder()
        {
        }

        public EncryptedAesKeyWithKeyHolder(string keyHolderId, string value)
            : base(value)
        {
            KeyHolderId = keyHolderId;
        }

        public EncryptedAesKeyWithKeyHolder(IKeyHolder keyHolder, byte[] bytes, string value) : this(keyHolder.Id, bytes, value)
        {

        }

        public EncryptedAesKeyWithKeyHolder(string keyHolderId, byte[] bytes, string value)
            : base(bytes, value)
        {
            KeyHolderId = keyHolderId;
        }

        public EncryptedAesKeyWithKeyHolder(IKeyHolder keyholder, IAesKey key)
            : base(CryptoServiceProviderFactory.Create(keyholder.PublicKey), key)
        {
            KeyHolderId = keyholder.Id;
        }

        [JsonProperty("id")]
        public string KeyHolderId { get; set; }

        /// <summary>
        /// Runs the base Initialize with a provider for the holder's public key, which locks the
        /// key into Value, and then records the holder's id.
        /// </summary>
        public void Initialize(IKeyHolder keyHolder)
        {
            Initialize(CryptoServiceProviderFactory.Create(keyHolder.PublicKey));

            KeyHolderId = keyHolder.Id;
        }

        public static EncryptedAesKeyWithKeyHolder Create(IKeyHolder keyHolder)
        {
            var result = new EncryptedAesKeyWithKeyHolder();
            result.Initialize(keyHolder);

            return result;
        }
    }
}
