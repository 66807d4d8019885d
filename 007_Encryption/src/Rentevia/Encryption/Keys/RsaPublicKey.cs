/*
 * RSA public key built from parameters or PEM text that can be turned back into PEM.
 */
using System;
using System.Security.Cryptography;
using Rentevia.Core.IEncryption.IKeys;

namespace Rentevia.Encryption.Keys
{
    [Serializable]
    public class RsaPublicKey : RsaKey, IRsaPublicKey
    {
        public RsaPublicKey()
        {
        }

        public RsaPublicKey(RSAParameters parameters)
            : base(parameters)
        {
        }

        /// <summary>
        /// Exports with false, so only the modulus and exponent are kept, whatever else the PEM
        /// held.
        /// </summary>
        public RsaPublicKey(string pemString)
        {
            var rsa = new RSACryptoServiceProvider(KeySize);
            rsa.LoadPublicKeyPem(pemString);
            this.Parameters = rsa.ExportParameters(false);
        }

        /// <summary>
        /// Removes every newline, so the returned PEM text is a single line.
        /// </summary>
        public string AsString()
        {
            var rsa = new RSACryptoServiceProvider(KeySize);
            rsa.ImportParameters(this.Parameters);
            return rsa.ExportPem(false).Replace("\n", string.Empty);
        }
    }
}
