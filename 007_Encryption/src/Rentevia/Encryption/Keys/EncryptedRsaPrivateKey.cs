/*
 * Keeps an RSA private key together with an encrypted text form of it. Locking exports the key as
 * PEM and encrypts it with the supplied AES provider under a new 16-byte IV. Value then holds the
 * IV followed by the ciphertext, as Base64. Unlocking reverses those steps and loads the decrypted
 * PEM back into Parameters. Both directions assign the provider's Iv, so a provider shared with
 * other code is left holding the IV of the last call.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Xml.Serialization;
using Rentevia.Common;
using Rentevia.Core.IEncryption;
using Rentevia.Core.IEncryption.IKeys;

namespace Rentevia.Encryption.Keys
{
    [Serializable]
    public class EncryptedRsaPrivateKey : RsaPrivateKey, IEncryptedRsaPrivateKey
    {
        /// <summary>
        /// Base64 of the 16-byte IV followed by the ciphertext.
        /// </summary>
        public string Value { get; set; }

        public EncryptedRsaPrivateKey()
        {
        }

        public EncryptedRsaPrivateKey(ISecAesCryptoServiceProvider crypto, RSAParameters parameters)
            : base(parameters)
        {
            this.Value = this.LockAsString(crypto);
        }

        /// <summary>
        /// Parameters stay unset until Unlock is called.
        /// </summary>
        public EncryptedRsaPrivateKey(string encryptedKey)
        {
            this.Value = encryptedKey;
        }

        public EncryptedRsaPrivateKey(RSAParameters parameters, string encryptedKey)
            : base(parameters)
        {
            this.Value = encryptedKey;
        }

        public void Unlock(ISecAesCryptoServiceProvider crypto)
        {
            // Convert.FromBase64String throws FormatException if Value is not valid Base64.
            var encryptedKeyPair = Convert.FromBase64String(this.Value);
            crypto.Iv = CommonUtils.CopyByteArrayTo(encryptedKeyPair, 0, 16);
            var encrypted = CommonUtils.CopyByteArrayTo(encryptedKeyPair, 16, encryptedKeyPair.Length - 16);
            // Uses the same MacMode that LockAsString encrypts with.
            var decrypted = crypto.Decrypt(encrypted, MacMode.BothIfPossible);
            var privateKeyPem = System.Text.Encoding.UTF8.GetString(decrypted);

            var crypto2 = new RSACryptoServiceProvider(KeySize);
            crypto2.LoadPrivateKeyPem(privateKeyPem);
            // Exporting with true includes the private parts and replaces whatever Parameters held
            // before.
            this.Parameters = crypto2.ExportParameters(true);
        }

        public string LockAsString(ISecAesCryptoServiceProvider crypto)
        {
            var crypto2 = new RSACryptoServiceProvider(KeySize);
            crypto2.ImportParameters(this.Parameters);
            // Newlines are removed before encrypting; Unlock passes the decrypted text to
            // LoadPrivateKeyPem unchanged.
            var privateKeyPem = crypto2.ExportPem(true).Replace("\n", string.Empty);
            var raw = System.Text.Encoding.UTF8.GetBytes(privateKeyPem);

            var rng = new RNGCryptoServiceProvider();
            // A new 16-byte array is assigned to Iv and the array the getter returns is filled
            // from a cryptographic RNG. The bytes later written ahead of the ciphertext are read
            // back through the same getter.
            crypto.Iv = new byte[16];
            rng.GetBytes(crypto.Iv);

            var encrypted = crypto.Encrypt(raw, MacMode.BothIfPossible);

            using (var stream = new MemoryStream())
            {
                stream.Write(crypto.Iv, 0, crypto.Iv.Length);
                stream.Write(encrypted, 0, encrypted.Length);
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        public static EncryptedRsaPrivateKey Create(ISecAesCryptoServiceProvider crypto)
        {
            // A new 4096-bit RSACryptoServiceProvider with no key loaded generates a fresh key
            // pair when its parameters are first exported.
            var crypto2 = new RSACryptoServiceProvider(KeySize);
            var parameters = crypto2.ExportParameters(true);
            return new EncryptedRsaPrivateKey(crypto, parameters);
        }

        public static EncryptedRsaPrivateKey Create(string encryptedKey, ISecAesCryptoServiceProvider crypto)
        {
            var key = new EncryptedRsaPrivateKey(encryptedKey);
            key.Unlock(crypto);
            return key;
        }
    }
}
