/*
 * Identified holder of an RSA public key, an encrypted RSA private key and an encrypted AES key.
 */
using System;
using Rentevia.Core.IEncryption.IKeys;
using Fenvivia.Common.Cryptography.Interfaces;

namespace Rentevia.Core.IUserManagment
{
    public interface IKeyHolder
    {
        String Id { get; set; }
        IRsaPublicKey PublicKey { get; set; }
        IEncryptedRsaPrivateKey EncryptedPrivateKey { get; set; }
        IEncryptedAesKey EncryptedAesKey { get; set; }
    }
}
