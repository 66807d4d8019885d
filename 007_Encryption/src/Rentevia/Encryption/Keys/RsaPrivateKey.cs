/*
 * RSA key that can derive its public counterpart.
 */
using System;
using System.Security.Cryptography;
using System.Xml.Serialization;
using Rentevia.Core.IEncryption.IKeys;

namespace Rentevia.Encryption.Keys
{
    [Serializable]
    public class RsaPrivateKey : RsaKey
    {
        public RsaPrivateKey()
        {
        }

        public RsaPrivateKey(RSAParameters parameters)
            : base(parameters)
        {
        }

        /// <summary>
        /// Imports the full parameters and exports with false, which keeps only the modulus and
        /// exponent, so the returned key carries no private values.
        /// </summary>
        public IRsaPublicKey GetPublicKey()
        {
            var crypto = new RSACryptoServiceProvider(KeySize);
            crypto.ImportParameters(this.Parameters);
            var parameters = crypto.ExportParameters(false);
            return new RsaPublicKey(parameters);
        }
    }
}
