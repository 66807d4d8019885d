using System.Security.Cryptography;
using Fenvivia.Common.Cryptography;

internal sealed class SecureRandom : AbstractRandom
{
    /// <summary>
    /// Gets cryptographically strong random bytes
    /// </summary>
    /// <param name="length">number of bytes that should be returned</param>
    /// <returns>random bytes</returns>
    public override byte[] GetBytes(int length)
    {
        // A length of zero gives an empty array; a negative length throws when the array is
        // allocated.
        var result = new byte[length];

        var cryptoProvider = new RNGCryptoServiceProvider();
        cryptoProvider.GetBytes(result);
        // Dispose is skipped if GetBytes throws; the provider is then left for the finalizer.
        cryptoProvider.Dispose();

        return result;
    }
}
