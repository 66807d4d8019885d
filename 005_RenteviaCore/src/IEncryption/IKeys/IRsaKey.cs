/*
 * Common base of the RSA key interfaces, holding the key as System.Security.Cryptography
 * RSAParameters.
 */
using System.Security.Cryptography;

namespace Rentevia.Core.IEncryption.IKeys
{
    public interface IRsaKey
    {
        RSAParameters Parameters { get; set; }
    }
}
