/*
 * Holds an RSA private key whose encrypted form is kept as base64 in Value. LockAsString turns
 * Parameters into PEM text, encrypts it with an AES provider under a new IV, and stores the IV
 * followed by the ciphertext. Unlock splits off a 16-byte IV, decrypts, and parses the PEM back
 * into Parameters. One Create generates and locks a new key; the other takes an encrypted value
 * and unlocks it at once.
 */
using System;
using System.Text;
using System.Threading;
using Rentevia.Core;
using Fenvivia.Common;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.IO;
using Random = Fenvivia.Common.Cryptography.Random;

namespace Rentevia.Encryption.Keys
{
    public class EncryptedRsaPrivateKey : RsaPrivateKey, IEncryptedRsaPrivateKey
    {
        public EncryptedRsaPrivateKey()
        {
        }

        public EncryptedRsaPrivateKey(ISecAesCryptoServiceProvider crypto, RSAParameters parameters) : base(parameters)
        {
            Value = LockAsString(crypto);
        }

        public EncryptedRsaPrivateKey(string encryptedKey)
        {
            Value = encryptedKey;
        }

        public EncryptedRsaPrivateKey(RSAParameters parameters, string encryptedKey) : base(parameters)
        {
            Value = encryptedKey;
        }

        private string _value;
        public string Value
        {
            get => _value;
            set => _value = value;
        }

        /// <summary>
        /// Tests only for a non-empty Exponent, so a key built from Value alone reports false until
        /// Unlock sets Parameters.
        /// </summary>
        public bool Unlocked => Parameters.Exponent != null && Parameters.Exponent.Length > 0;

        public void Unlock(ISecAesCryptoServiceProvider crypto, CancellationToken cancellationToken)
        {
            byte[] combinedCipher = Convert.FromBase64String(Value);
            // Reading exactly 16 IV bytes means the provider's IV length must be 16 for values
            // from LockAsString to decrypt.
            crypto.Iv = combinedCipher.CopyByteArrayTo(0, 16);
            byte[] cipher = combinedCipher.CopyByteArrayTo(16, combinedCipher.Length - 16);
            byte[] pkcs8privateKey = crypto.DecryptAuthenticated(cipher);

            string pem = Encoding.UTF8.GetString(pkcs8privateKey, 0, pkcs8privateKey.Length);
            Parameters = RSAUtils.ConvertPemToRSAParameters(pem, true);
        }

        public string LockAsString(ISecAesCryptoServiceProvider crypto)
        {
            // CRLF pairs are removed before encryption, so the text Unlock later passes to the PEM
            // parser contains none.
            var parameters = RSAUtils.ConvertRSAParametersToPem(Parameters, true, false).Replace("\r\n", string.Empty);
            var pkcs8privateKey = Encoding.UTF8.GetBytes(parameters);

            // The new IV is written into the provider and then prefixed to the output, which is
            // where Unlock looks for it.
            crypto.Iv = Random.GetBytes(crypto.Iv.Length);
            var cipher = crypto.EncryptAuthenticated(pkcs8privateKey);

            using (var byteStream = new MemoryStream())
            {
                byteStream.Write(crypto.Iv, 0, crypto.Iv.Length);
                byteStream.Write(cipher, 0, cipher.Length);

                return Convert.ToBase64String(byteStream.ToArray());
            }
        }

        public static EncryptedRsaPrivateKey Create(ISecAesCryptoServiceProvider crypto)
        {
            var parameters = RSAUtils.Create(KeySize, true);
            // The constructor locks the key straight away, so Value is set on return.
            return new EncryptedRsaPrivateKey(crypto, parameters);
        }

        public static EncryptedRsaPrivateKey Create(string encryptedKey, ISecAesCryptoServiceProvider crypto, CancellationToken cancellationToken)
        {
            var privateKey = new EncryptedRsaPrivateKey(encryptedKey);
            // A failure in decryption or PEM parsing propagates, and no key is returned.
            privateKey.Unlock(crypto, cancellationToken);

            return privateKey;
        }
    }
}
