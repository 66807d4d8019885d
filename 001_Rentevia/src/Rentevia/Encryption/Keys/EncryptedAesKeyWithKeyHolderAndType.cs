/*
 * Extends the key-holder key with a free-form Type string, serialized as "type". Each constructor
 * runs its base constructor first, so the id is validated (and, in the IAesKey form, the key is
 * wrapped) before Type is set. Type is stored unchecked and may be null.
 */
using Rentevia.Core;
using Newtonsoft.Json;
using Fenvivia.Common.Cryptography;

namespace Rentevia.Encryption.Keys
{
    public class EncryptedAesKeyWithKeyHolderAndType : EncryptedAesKeyWithKeyHolder, IEncryptedAesKeyWithKeyHolderAndType
    {
        public EncryptedAesKeyWithKeyHolderAndType()
        {
        }

        public EncryptedAesKeyWithKeyHolderAndType(string keyHolderId, string type, string value) : base(keyHolderId, value)
        {
            Type = type;
        }

        public EncryptedAesKeyWithKeyHolderAndType(IKeyHolder keyHolder, string type, byte[] bytes, string value) : this(keyHolder.Id, type, bytes, value)
        {
        }

        public EncryptedAesKeyWithKeyHolderAndType(string keyHolderId, string type, byte[] bytes, string value) : base(keyHolderId, bytes, value)
        {
            Type = type;
        }

        public EncryptedAesKeyWithKeyHolderAndType(IKeyHolder keyHolder, string type, IAesKey key) : base(keyHolder, key)
        {
            Type = type;
        }

        private string _type;
        [JsonProperty("type")]
        public string Type
        {
            get => _type;
            set => _type = value;
        }
    }
}
