/*
 * Bundles an encrypted AES key, an encrypted RSA private key and an RSA public key as three
 * independently settable properties.
 */
using Rentevia.Common;
using Rentevia.Common.Encrypting;
using Rentevia.Core.IEncryption;
using Rentevia.Core.IEncryption.IKeys;

namespace Rentevia.Encryption.Keys
{
    internal class KeyTripple : IKeyTripple
    {
        public IEncryptedAesKey EncryptedAesKey { get; set; }
        public IEncryptedRsaPrivateKey EncryptedPrivateKey { get; set; }
        public IRsaPublicKey PublicKey { get; set; }
    }
}
