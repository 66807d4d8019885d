/*
 * Extends the key-holder variant with a Type string written to JSON as type. Each constructor
 * forwards to the matching parent constructor and sets Type afterwards.
 */
using Rentevia.Core;
using Newtonsoft.Json;
using Fenvivia.Common;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Cryptography.Interfaces;
using Fenvivia.Common.IO;

namespace Rentevia.Encryption.Keys
{
    public class EncryptedAesKeyWithKeyHolderAndType : EncryptedAesKeyWithKeyHolder, IEncryptedAesKeyWithKeyHolderAndType
    {
        /// <summary>
        /// Leaves Type null; the inherited Initialize does not set it.
        /// </summary>
        public EncryptedAesKeyWithKeyHolderAndType()
        {
        }

        public EncryptedAesKeyWithKeyHolderAndType(string keyHolderId, string type, string value)
            : base(keyHolderId, value)
        {
            Type = type;
        }

        public EncryptedAesKeyWithKeyHolderAndType(IKeyHolder keyHolder, string type, byte[] bytes, string value) : this(keyHolder.Id, type, bytes, value)
        {

        }

        public EncryptedAesKeyWithKeyHolderAndType(string keyHolderId, string type, byte[] bytes, string value)
            : base(keyHolderId, bytes, value)
        {
            Type = type;
        }

        /// <summary>
        /// Locks key with a provider made from the holder's public key and takes the holder's id,
        /// as the parent constructor does.
        /// </summary>
        public EncryptedAesKeyWithKeyHolderAndType(IKeyHolder keyHolder, string type, IAesKey key) : base(keyHolder, key)
        {
            Type = type;
        }

        [JsonProperty("type")]
        public string Type { get; set; }
    }
}
