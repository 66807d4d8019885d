namespace Fenvivia.Common.Cryptography
{
    /// <summary>
    /// Platform key generation behind <see cref="RSAUtils"/>.
    /// </summary>
    public abstract class AbstractRSAUtils
    {
        public abstract RSAParameters Create(int keySize, bool includePrivateKey);
    }
}
