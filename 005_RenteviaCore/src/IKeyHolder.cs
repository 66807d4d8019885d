/*
 * Declares what every key holder exposes: an id, an RSA public key and encrypted private key,
 * encrypted AES and wrapping keys, a key dictionary and an unlocked flag.
 */
using Rentevia.Core.Encryption;
using Fenvivia.Common.Cryptography.Interfaces;

namespace Rentevia.Core
{
    public interface IKeyHolder
    {
        string Id { get; }

        IRsaPublicKey PublicKey { get; set; }

        IEncryptedRsaPrivateKey EncryptedPrivateKey { get; set; }

        IEncryptedAesKey EncryptedAesKey { get; set; }

        IEncryptedAesKey EncryptedWrappingKey { get; set; }

        KeyDictionary EncryptedKeys { get; set; }

        bool Unlocked { get; }
    }
}
