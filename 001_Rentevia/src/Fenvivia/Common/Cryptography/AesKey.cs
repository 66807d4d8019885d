/*
 * Holds one random byte array whose first half is the AES encryption key and whose second half is
 * a hashing key. Key sizes are derived from the array length, and Create or Initialize fills the
 * array for a requested bit size.
 */
using System;
using Newtonsoft.Json;

namespace Fenvivia.Common.Cryptography
{
    public class AesKey : IAesKey, ICopyable
    {
        [JsonIgnore]
        public const int DefaultKeySize = 256;
        [JsonIgnore]
        public static int DefaultKeyLength => 32;
        [JsonIgnore]
        public int KeySize => KeyLength * 8;
        [JsonIgnore]
        public int KeyLength => Bytes.Length / 2;
        [JsonIgnore]
        public byte[] Bytes { get; set; }

        [JsonIgnore]
        public byte[] ForEncryption => CommonUtils.CopyByteArrayTo(Bytes, 0, KeyLength);

        [JsonIgnore]
        public byte[] ForHashing => CommonUtils.CopyByteArrayTo(Bytes, KeyLength, KeyLength);

        #region Constructor
        public AesKey()
        {
            
        }

        public AesKey(byte[] bytes)
        {
            // The only check is that the length is a multiple of 16; for example, a 48-byte array
            // passes and splits into two 24-byte halves.
            if (bytes.Length % 16 != 0)
                throw new ArgumentException("Not enough bytes in byte array to generate an AES key");
            Bytes = bytes;
        }
        #endregion

        public static byte[] GenerateRandomKeyBytes(int num)
        {
            // The count is doubled so that each half gets num bytes; Create() passes 256 / 8 = 32
            // and gets 64 bytes.
            return Random.GetBytes(2 * num);
        }

        public void Initialize(int keySize)
        {
            Bytes = GenerateRandomKeyBytes(keySize / 8);
        }

        public static AesKey Create()
        {
            return Create(AesKey.DefaultKeySize);
        }

        public static AesKey Create(int keySize)
        {
            var key = new AesKey();
            key.Initialize(keySize);

            return key;
        }

        public T DeepCopy<T>() where T : class
        {
            // Shallow copy, so Bytes is the same array in the copy.
            return (T)MemberwiseClone();
        }
    }
}
