namespace Fenvivia.Common.Cryptography
{
    public static class CryptoServiceProviderFactory
    {
        /// <summary>
        /// Defaults to CBC mode with PKCS7 padding when the caller passes neither.
        /// </summary>
        public static ISecAesCryptoServiceProvider Create(IAesKey key, System.Security.Cryptography.CipherMode cipherMode = System.Security.Cryptography.CipherMode.CBC, System.Security.Cryptography.PaddingMode paddingMode = System.Security.Cryptography.PaddingMode.PKCS7)
        {
            return new SecAesCryptoServiceProvider(key, cipherMode, paddingMode);
        }

        public static ISecRsaCryptoServiceProvider Create(IRsaKey key)
        {
            return new SecRsaCryptoServiceProvider(key);
        }
    }
}
