/*
 * Bundles three key properties: an encrypted AES key, an encrypted RSA private key and an RSA
 * public key.
 */
using Fenvivia.Common.Cryptography.Interfaces;

namespace Rentevia.Core.IEncryption.IKeys
{

    public interface IKeyTripple
    {
        IEncryptedAesKey EncryptedAesKey { get; set; }
        IEncryptedRsaPrivateKey EncryptedPrivateKey { get; set; }
        IRsaPublicKey PublicKey { get; set; }
    }
}
