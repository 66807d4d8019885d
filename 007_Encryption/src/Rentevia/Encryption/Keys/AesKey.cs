/*
 * Holds symmetric key material as one byte array split in half: the first half is handed out for
 * encryption and the second for hashing. KeySize and KeyLength are derived from the array length,
 * so they are only valid once Bytes is set. Create sizes the array at twice the requested key
 * length. It fills the array from CustomKeyReader when a custom key path is configured, and from a
 * cryptographic random generator otherwise.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Xml.Serialization;
using Rentevia.Common;
using Rentevia.Core.IEncryption.IKeys;

namespace Rentevia.Encryption.Keys
{
    [Serializable]
    [XmlSerializerFormat]
    [DataContract]
    public class AesKey : IAesKey
    {
        /// <summary>
        /// In bits; DefaultKeyLength turns 256 into 32 bytes.
        /// </summary>
        [XmlIgnore]
        public static int DefaultKeySize = 256;

        [XmlIgnore]
        public static int DefaultKeyLength
        {
            get
            {
                return DefaultKeySize / 8;
            }
        }

        [XmlIgnore]
        public int KeySize
        {
            get
            {
                return this.KeyLength * 8;
            }
        }

        /// <summary>
        /// Half of Bytes, because Bytes holds both halves; a 64-byte array gives 32, which is a
        /// KeySize of 256.
        /// </summary>
        [XmlIgnore]
        public int KeyLength
        {
            get
            {
                return this.Bytes.Length / 2;
            }
        }

        [XmlIgnore]
        public byte[] Bytes { get; set; }

        [XmlIgnore]
        public byte[] ForEncryption
        {
            get
            {
                // Taken afresh from Bytes on each access, so later changes to Bytes are reflected.
                return CommonUtils.CopyByteArrayTo(this.Bytes, 0, this.KeyLength);
            }
        }

        /// <summary>
        /// Copies the second half, for example bytes 32-63 of a 64-byte array.
        /// </summary>
        [XmlIgnore]
        public byte[] ForHashing
        {
            get
            {
                return CommonUtils.CopyByteArrayTo(Bytes, KeyLength, KeyLength);
            }
        }

        public AesKey()
        {

        }

        /// <summary>
        /// Only checks that the length is a multiple of 16. Lengths such as 32, 48 and 64 are
        /// accepted, giving halves of 16, 24 and 32 bytes.
        /// </summary>
        public AesKey(byte[] bytes)
        {
            if (bytes.Length % 16 != 0)
            {
                throw new ArgumentException("Block size is not a multiple of 16.");
            }

            this.Bytes = bytes;
        }

        public static byte[] GenerateRandomKeyBytes(int num)
        {
            var rng = new RNGCryptoServiceProvider();
            var bytes = new byte[num];
            rng.GetBytes(bytes);
            return bytes;
        }

        public void Initialize(int keySize)
        {
            // Twice the key length in bytes: 256 bits gives 32 bytes per half, 64 bytes in all.
            var length = (keySize / 8) * 2;
            this.Bytes = !String.IsNullOrWhiteSpace(Core.Settings.CustomKeysPath) ? CustomKeyReader.Default.GetNextBytes(length) : GenerateRandomKeyBytes(length);
        }

        public static AesKey Create()
        {
            return AesKey.Create(AesKey.DefaultKeySize);
        }

        public static AesKey Create(int keySize)
        {
            var key = new AesKey();
            key.Initialize(keySize);
            return key;
        }
    }
}
