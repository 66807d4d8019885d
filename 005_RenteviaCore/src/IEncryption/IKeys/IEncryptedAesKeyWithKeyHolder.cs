/*
 * Encrypted AES key that also records the KeyHolderId string it is paired with.
 */
namespace Rentevia.Core.IEncryption.IKeys
{
    public interface IEncryptedAesKeyWithKeyHolder : IEncryptedAesKey, IAesKey
    {
        string KeyHolderId { get; set; }
    }
}
