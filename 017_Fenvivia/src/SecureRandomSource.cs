/*
 * Returns count bytes from an RNGCryptoServiceProvider that is created and disposed on every call.
 */
using System.Security.Cryptography;
using Fenvivia.Common.Cryptography;

internal sealed class SecureRandomSource : AbstractRandom
{
    public SecureRandomSource()
    {
    }

    public override byte[] GetBytes(int count)
    {
        byte[] data = new byte[count];
        RNGCryptoServiceProvider random = new RNGCryptoServiceProvider();
        random.GetBytes(data);
        random.Dispose();
        return data;
    }
}
