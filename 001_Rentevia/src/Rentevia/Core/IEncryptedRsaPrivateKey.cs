/*
 * An RSA private key stored as a string Value. Unlock and LockAsString each take an AES provider,
 * and LockAsString returns text.
 */
using Rentevia.Core.IEncryption.IKeys;
using Fenvivia.Common.Cryptography;
using System.Threading;

namespace Rentevia.Core
{
    public interface IEncryptedRsaPrivateKey : IRsaPrivateKey
    {
        string Value { get; set; }
        bool Unlocked { get; }

        void Unlock(ISecAesCryptoServiceProvider crypto, CancellationToken cancellationToken);
        string LockAsString(ISecAesCryptoServiceProvider crypto);
    }
}
