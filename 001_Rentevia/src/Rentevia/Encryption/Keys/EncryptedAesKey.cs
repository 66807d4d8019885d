/*
 * Holds an AES key together with its wrapped form, kept as base64 in Value. LockAsString wraps
 * Bytes with a crypto provider, and Unlock restores Bytes from Value. With an AES provider the
 * stored data is a new IV followed by the ciphertext; with any other provider it is the ciphertext
 * alone. Initialize and Create generate a key and its wrapped form in one step.
 */
using System;
using System.Threading;
using Newtonsoft.Json;
using Fenvivia.Common;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Cryptography.Interfaces;
using Fenvivia.Common.IO;
using Random = Fenvivia.Common.Cryptography.Random;

namespace Rentevia.Encryption.Keys
{
    public class EncryptedAesKey : AesKey, IEncryptedAesKey
    {
        public EncryptedAesKey()
        {
        }

        public EncryptedAesKey(string encryptedKey)
        {
            Value = encryptedKey;
        }

        public EncryptedAesKey(byte[] bytes, string encryptedKey) : base(bytes)
        {
            Value = encryptedKey;
        }

        public EncryptedAesKey(ISecCryptoServiceProvider crypto, byte[] bytes) : base(bytes)
        {
            // base(bytes) runs before this body, so Bytes is already filled when LockAsString
            // wraps it.
            Value = LockAsString(crypto);
        }

        public EncryptedAesKey(ISecCryptoServiceProvider crypto, IAesKey key) : this (crypto, key.Bytes)
        {
        }

        private string _value;
        [JsonProperty("value")]
        public string Value
        {
            get => _value;
            set => _value = value;
        }

        public void Unlock(ISecCryptoServiceProvider crypto, CancellationToken cancellationToken)
        {
            if (crypto is ISecAesCryptoServiceProvider aes)
            {
                var combinedCipher = Convert.FromBase64String(Value);

                // The first 16 bytes are taken as the IV, so a value from LockAsString round-trips
                // only if the provider's IV length is 16. The provider's Iv is overwritten here.
                aes.Iv = combinedCipher.CopyByteArrayTo(0, 16);
                var cipher = combinedCipher.CopyByteArrayTo(16, combinedCipher.Length - 16);

                Bytes = aes.DecryptAuthenticated(cipher);
            }
            else
            {
                // This branch expects no IV prefix. Value does not record which form it holds, so
                // Unlock needs a provider of the same kind as the one that locked it.
                byte[] cipher = Convert.FromBase64String(Value);
                Bytes = crypto.DecryptAuthenticated(cipher);
            }
        }

        public string LockAsString(ISecCryptoServiceProvider crypto)
        {
            if (crypto is ISecAesCryptoServiceProvider aes)
            {
                // A new IV from Random.GetBytes is stored in the provider itself, so anything else
                // using this provider sees the changed Iv.
                aes.Iv = Random.GetBytes(aes.Iv.Length);
                var cipher = aes.EncryptAuthenticated(Bytes);

                using (var byteStream = new MemoryStream())
                {
                    byteStream.Write(aes.Iv, 0, aes.Iv.Length);
                    byteStream.Write(cipher, 0, cipher.Length);

                    return Convert.ToBase64String(byteStream.ToArray());
                }
            }
            else
            {
                byte[] cipher = crypto.EncryptAuthenticated(Bytes);
                return Convert.ToBase64String(cipher);
            }
        }

        [JsonIgnore]
        public bool Unlocked
        {
            get
            {
                // A key built from Value alone reports false until Unlock fills Bytes.
                return Bytes != null && Bytes.Length > 0;
            }
        }

        public void Initialize(ISecCryptoServiceProvider crypto)
        {
            // Value is wrapped from what the base Initialize leaves in Bytes, so these two calls
            // must stay in this order.
            Initialize(DefaultKeySize);
            Value = this.LockAsString(crypto);
        }

        public static EncryptedAesKey Create(ISecCryptoServiceProvider crypto)
        {
            var key = new EncryptedAesKey();
            key.Initialize(crypto);

            return key;
        }
    }
}
