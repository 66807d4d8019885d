/*
 * An encrypted AES key tagged with a key holder id and a read-only fingerprint, and it can be
 * copied.
 */
using Fenvivia.Common;
using Fenvivia.Common.Cryptography.Interfaces;

namespace Rentevia.Core
{
    public interface IEncryptedAesKeyWithKeyHolder : IEncryptedAesKey, ICopyable
    {
        string KeyHolderId { get; set; }
        string FingerPrint { get; }
    }
}
