using System.Threading;

namespace Fenvivia.Common.Cryptography.Interfaces
{
    /// <summary>
    /// An AES key kept encrypted (Value) by another key; its bytes are there once it is unlocked.
    /// </summary>
    public interface IEncryptedAesKey : IAesKey
    {
        string Value { get; set; }

        bool Unlocked { get; }

        /// <summary>
        /// Decrypts Value with the key that encrypted it (AES or RSA).
        /// </summary>
        void Unlock(ISecCryptoServiceProvider crypto, CancellationToken cancellationToken);

        /// <summary>
        /// Returns the key encrypted again with the given key, ready to store in Value.
        /// </summary>
        string LockAsString(ISecCryptoServiceProvider crypto);
    }
}
