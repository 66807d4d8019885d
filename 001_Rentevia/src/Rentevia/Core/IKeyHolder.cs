/*
 * Anything that holds keys: an id, an RSA key pair whose private half is encrypted, encrypted AES
 * and wrapping keys, a key dictionary and an Unlocked flag. Users, groups and organizations all
 * extend it.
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
        /// <summary>
        /// A short text of the holder for the log.
        /// </summary>
        string Description { get; }
        string FingerPrint { get; }
    }
}
