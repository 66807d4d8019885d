/*
 * RSA private key that can produce its matching public key.
 */
namespace Rentevia.Core.IEncryption.IKeys
{

    public interface IRsaPrivateKey : IRsaKey
    {
        IRsaPublicKey GetPublicKey();
    }
}
