/*
 * RSA private key kept as an encrypted string Value; an AES crypto provider unlocks it or locks it
 * back into a string.
 */
using System.Security.Cryptography;

using Rentevia.Core.IEncryption;

namespace Rentevia.Core.IEncryption.IKeys
{
    public interface IEncryptedRsaPrivateKey : IRsaKey, IRsaPrivateKey
    {
        string Value { get; set; }

        void Unlock(ISecAesCryptoServiceProvider crypto);

        string LockAsString(ISecAesCryptoServiceProvider crypto);
    }
}
