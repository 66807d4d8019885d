namespace Fenvivia.Common.Cryptography
{
    /// <summary>
    /// Platform providers behind <see cref="CryptoServiceProviderFactory"/>.
    /// </summary>
    public abstract class AbstractCryptoServiceProviderFactory
    {
        public abstract ISecAesCryptoServiceProvider CreateAesAesCryptoServiceProvider(IAesKey key, CipherMode cipherMode = CipherMode.CBC, PaddingMode paddingMode = PaddingMode.PKCS7);

        public abstract ISecRsaCryptoServiceProvider CreateRsaCryptoServiceProvider(IRsaKey key);

        public abstract void InvalidateRsaCache();

        public abstract void InvalidateAesCache();
    }
}
