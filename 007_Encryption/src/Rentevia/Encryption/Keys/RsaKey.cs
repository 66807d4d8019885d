/*
 * Base for RSA key types: it wraps an RSAParameters value and fixes the key size at 4096 bits.
 */
using System.Security.Cryptography;
using System.Xml.Serialization;
using Rentevia.Core.IEncryption.IKeys;

namespace Rentevia.Encryption.Keys
{
    public abstract class RsaKey : IRsaKey
    {
        /// <summary>
        /// The 4096-bit key size in bytes: 4096 / 8 = 512.
        /// </summary>
        public static int KeyLength
        {
            get
            {
                return 512;
            }
        }

        public const int KeySize = 4096;

        public const bool UseOaep = true;

        public RsaKey()
        {
        }

        public RsaKey(RSAParameters parameters)
        {
            this.Parameters = parameters;
        }

        private RSAParameters parameters;

        /// <summary>
        /// RSAParameters is a struct, so the getter returns a copy, but its byte arrays are shared
        /// with the stored value.
        /// </summary>
        public RSAParameters Parameters
        {
            get
            {
                return this.parameters;
            }
            set
            {
                this.parameters = value;
            }
        }
    }
}
