/*
 * AES key that also holds its encrypted string Value, which an RSA crypto provider unlocks or
 * locks back into a string.
 */
namespace Rentevia.Core.IEncryption.IKeys
{
    public interface IEncryptedAesKey : IAesKey
    {
        string Value { get; set; }

        void Unlock(ISecRsaCryptoServiceProvider crypto);

        string LockAsString(ISecRsaCryptoServiceProvider crypto);
    }
}
