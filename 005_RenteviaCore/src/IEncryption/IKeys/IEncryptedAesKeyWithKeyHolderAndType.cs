/*
 * Adds a free-form Type string to an encrypted AES key that is tagged with a key holder Id.
 */
namespace Rentevia.Core.IEncryption.IKeys
{
    public interface IEncryptedAesKeyWithKeyHolderAndType : IEncryptedAesKeyWithKeyHolder, IEncryptedAesKey, IAesKey
    {
        string Type { get; set; }
    }
}
