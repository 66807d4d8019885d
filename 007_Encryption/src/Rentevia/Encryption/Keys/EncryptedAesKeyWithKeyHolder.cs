/*
 * Adds a key holder id to EncryptedAesKey, serialized as the id attribute or data member. Some
 * constructors take values that are already encrypted and pass them to the base class. Others
 * build a SecRsaCryptoServiceProvider from the holder's public key and hand it, with the AES key,
 * to the base constructor. Create and Initialize set up a fresh instance the same way through the
 * base Initialize.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml.Serialization;
using Rentevia.Core.IEncryption.IKeys;
using Rentevia.Core.IUserManagment;

namespace Rentevia.Encryption.Keys
{
    [Serializable]
    [XmlSerializerFormat]
    [DataContract]
    public class EncryptedAesKeyWithKeyHolder : EncryptedAesKey, IEncryptedAesKeyWithKeyHolder
    {
        [DataMember(Order = 1, Name = "id")]
        [XmlAttribute("id")]
        public string KeyHolderId { get; set; }

        public EncryptedAesKeyWithKeyHolder()
        {
        }

        public EncryptedAesKeyWithKeyHolder(string keyHolderId, string value)
            : base(value)
        {
            this.KeyHolderId = keyHolderId;
        }

        /// <summary>
        /// Delegates with keyHolder.Id, so a null holder throws NullReferenceException.
        /// </summary>
        public EncryptedAesKeyWithKeyHolder(IKeyHolder keyHolder, byte[] bytes, string value)
            : this(keyHolder.Id, bytes, value)
        {
        }

        public EncryptedAesKeyWithKeyHolder(string keyHolderId, byte[] bytes, string value)
            : base(bytes, value)
        {
            this.KeyHolderId = keyHolderId;
        }

        /// <summary>
        /// PublicKey is cast to IRsaKey, so a holder whose public key does not implement that
        /// interface makes this throw InvalidCastException.
        /// </summary>
        public EncryptedAesKeyWithKeyHolder(IKeyHolder keyholder, IAesKey key)
            : base(new SecRsaCryptoServiceProvider((IRsaKey)keyholder.PublicKey), key)
        {
            this.KeyHolderId = keyholder.Id;
        }

        /// <summary>
        /// The holder id is set only after the base initialization returns, so if that call throws
        /// the instance keeps its previous id.
        /// </summary>
        public void Initialize(IKeyHolder keyHolder)
        {
            base.Initialize(new SecRsaCryptoServiceProvider((IRsaKey)keyHolder.PublicKey));
            this.KeyHolderId = keyHolder.Id;
        }

        public static EncryptedAesKeyWithKeyHolder Create(IKeyHolder keyHolder)
        {
            var encryptedKey = new EncryptedAesKeyWithKeyHolder();
            encryptedKey.Initialize(keyHolder);
            return encryptedKey;
        }
    }
}
