/*
 * Base for crypto providers: subclasses supply encryption and MAC computation, and this class adds
 * shared MAC verification.
 */
using Fenvivia.Common.Cryptography;

internal abstract class CryptoServiceBase : ISecCryptoServiceProvider
{
    protected static int MacLength = 32;

    public abstract byte[] Encrypt(byte[] data);

    public abstract byte[] EncryptAuthenticated(byte[] data);

    public abstract byte[] Decrypt(byte[] data);

    public abstract byte[] DecryptAuthenticated(byte[] data);

    public abstract byte[] GetMac(byte[] data);

    /// <summary>
    /// Recomputes the MAC over data with the subclass GetMac and compares it with the given tag
    /// through HashUtils.ConstantTimeCompare.
    /// </summary>
    public bool VerifyMac(byte[] expectedMac, byte[] data)
    {
        var actualMac = GetMac(data);
        var result = HashUtils.ConstantTimeCompare(expectedMac, actualMac);

        return result;
    }

    public abstract void Dispose();
}
