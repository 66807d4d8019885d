/*
 * Adds a type string to EncryptedAesKeyWithKeyHolder; each constructor mirrors one of the parent's
 * and sets Type after the parent constructor has run.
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
    public class EncryptedAesKeyWithKeyHolderAndType : EncryptedAesKeyWithKeyHolder, IEncryptedAesKeyWithKeyHolderAndType
    {
        [DataMember(Order = 0, Name = "type")]
        [XmlAttribute("type")]
        public string Type { get; set; }

        /// <summary>
        /// The parameterless constructor, the inherited Initialize and the inherited Create all
        /// leave Type null, so it has to be assigned separately.
        /// </summary>
        public EncryptedAesKeyWithKeyHolderAndType()
        {
        }

        public EncryptedAesKeyWithKeyHolderAndType(string keyHolderId, string type, string value)
            : base(keyHolderId, value)
        {
            this.Type = type;
        }

        public EncryptedAesKeyWithKeyHolderAndType(IKeyHolder keyHolder, string type, byte[] bytes, string value)
            : this(keyHolder.Id, type, bytes, value)
        {
        }

        public EncryptedAesKeyWithKeyHolderAndType(string keyHolderId, string type, byte[] bytes, string value)
            : base(keyHolderId, bytes, value)
        {
            this.Type = type;
        }

        public EncryptedAesKeyWithKeyHolderAndType(IKeyHolder keyHolder, string type, IAesKey key)
            : base(keyHolder, key)
        {
            this.Type = type;
        }
    }
}
