/*
 * Adds a settable Type string to the holder-tagged encrypted AES key.
 */
using Fenvivia.Common;

namespace Rentevia.Core
{
    public interface IEncryptedAesKeyWithKeyHolderAndType : IEncryptedAesKeyWithKeyHolder, ICopyable
    {
        string Type { get; set; }
    }
}
