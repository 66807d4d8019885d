/*
 * Bundles an encrypted AES key, an encrypted RSA private key and an RSA public key as plain
 * settable properties.
 */
using Rentevia.Core.IEncryption;
using Rentevia.Core.IEncryption.IKeys;

internal sealed class KeyTriple : IKeyTripple
{
    public KeyTriple()
    {
    }

    public IEncryptedAesKey EncryptedAesKey
    {
        get; set;
    }

    public IEncryptedRsaPrivateKey EncryptedPrivateKey
    {
        get; set;
    }

    public IRsaPublicKey PublicKey
    {
        get; set;
    }
}
