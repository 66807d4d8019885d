/*
 * RSA public key that can also be turned into a string through AsString.
 */
namespace Rentevia.Core.IEncryption.IKeys
{
    public interface IRsaPublicKey : IRsaKey
    {
        string AsString();
    }
}
