/*
 * An RSA key from which GetPublicKey yields an IRsaPublicKey.
 */
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Cryptography.Interfaces;

namespace Rentevia.Core.IEncryption.IKeys
{
    public interface IRsaPrivateKey : IRsaKey
    {
        IRsaPublicKey GetPublicKey();
    }
}
