/*
 * Wraps an AES key whose raw Bytes are kept alongside Value, which is a Base64 string of those
 * bytes encrypted by an ISecCryptoServiceProvider. LockAsString produces Value and Unlock restores
 * Bytes from it. With an AES provider the string carries the IV in front of the ciphertext, while
 * other providers encrypt the bytes directly. A key must therefore be unlocked with the same kind
 * of provider that locked it.
 */
using System;
using System.Threading;
using CancellationToken = System.Threading.CancellationToken;
using Newtonsoft.Json;
using Fenvivia.Common;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Cryptography.Interfaces;
using Fenvivia.Common.IO;
using Convert = System.Convert;
using Random = Fenvivia.Common.Cryptography.Random;

namespace Rentevia.Encryption.Keys
{
    public class EncryptedAesKey : AesKey, IEncryptedAesKey
    {
        public EncryptedAesKey()
        {
        }

        /// <summary>
        /// Holds only the encrypted form; Bytes are filled in later by Unlock.
        /// </summary>
        public EncryptedAesKey(string encryptedKey)
        {
            Value = encryptedKey;
        }

        public EncryptedAesKey(byte[] bytes, string encryptedKey)
            : base(bytes)
        {
            Value = encryptedKey;
        }

        public EncryptedAesKey(ISecCryptoServiceProvider crypto, byte[] bytes)
            : base(bytes)
        {
            Value = LockAsString(crypto);
        }

        public EncryptedAesKey(ISecCryptoServiceProvider crypto, IAesKey key)
            : this(crypto, key.Bytes)
        {
        }

        [JsonProperty("value")]
        public string Value { get; set; }

        public void Unlock(ISecCryptoServiceProvider crypto, CancellationToken cancellationToken)
        {
            var aesCrypto = crypto as ISecAesCryptoServiceProvider;

            if (aesCrypto != null)
            {
                var inputBytes = Convert.FromBase64String(Value);

                // The first 16 decoded bytes are taken as the IV and set on the provider; for
                // example, 64 decoded bytes give a 16-byte IV and 48 bytes of authenticated
                // ciphertext.
                aesCrypto.Iv = CommonUtils.CopyByteArrayTo(inputBytes, 0, 16);
                var outputBytes = CommonUtils.CopyByteArrayTo(inputBytes, 16, inputBytes.Length - 16);
                Bytes = aesCrypto.DecryptAuthenticated(outputBytes);
            }
            else
            {
                var inputBytes = Convert.FromBase64String(Value);
                Bytes = crypto.DecryptAuthenticated(inputBytes);
            }
        }

        public string LockAsString(ISecCryptoServiceProvider crypto)
        {
            var aesCrypto = crypto as ISecAesCryptoServiceProvider;

            if (aesCrypto != null)
            {
                // Each call sets a fresh random IV, of the provider's current IV length, on the
                // provider and leaves it there. Locking the same key twice therefore yields
                // different strings.
                aesCrypto.Iv = Random.GetBytes(aesCrypto.Iv.Length);
                var encryptedBytes = aesCrypto.EncryptAuthenticated(Bytes);

                using (var stream = new MemoryStream())
                {
                    stream.Write(aesCrypto.Iv, 0, aesCrypto.Iv.Length);
                    stream.Write(encryptedBytes, 0, encryptedBytes.Length);

                    return Convert.ToBase64String(stream.ToArray());
                }
            }

            var encryptedKeyBytes = crypto.EncryptAuthenticated(Bytes);
            var encryptedKey = Convert.ToBase64String(encryptedKeyBytes);

            return encryptedKey;
        }

        /// <summary>
        /// True once Bytes hold at least one byte, whether they came from construction or from
        /// Unlock.
        /// </summary>
        [JsonIgnore]
        public bool Unlocked => Bytes != null && Bytes.Length > 0;

        /// <summary>
        /// Runs the base Initialize and then locks the resulting Bytes into Value with the given
        /// provider.
        /// </summary>
        public void Initialize(ISecCryptoServiceProvider crypto)
        {
            base.Initialize();

            Value = LockAsString(crypto);
        }

        public static EncryptedAesKey Create(ISecCryptoServiceProvider crypto)
        {
            var result = new EncryptedAesKey();
            result.Initialize(crypto);

            return result;
        }
    }
}
