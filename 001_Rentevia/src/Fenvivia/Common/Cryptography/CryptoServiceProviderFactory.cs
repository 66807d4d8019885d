/*
 * Hands out AES and RSA providers by forwarding each request to the platform factory held in
 * Implementation, which must be assigned before any Create call. If it is still null, the call
 * throws NullReferenceException.
 */
namespace Fenvivia.Common.Cryptography
{
    public static class CryptoServiceProviderFactory
    {
        /// <summary>
        /// The platform providers, assigned at start.
        /// </summary>
        public static AbstractCryptoServiceProviderFactory Implementation { get; set; }

        /// <summary>
        /// Callers that omit the modes get CBC with PKCS7 padding.
        /// </summary>
        public static ISecAesCryptoServiceProvider Create(IAesKey key, CipherMode cipherMode = CipherMode.CBC, PaddingMode paddingMode = PaddingMode.PKCS7)
        {
            return Implementation.CreateAesAesCryptoServiceProvider(key, cipherMode, paddingMode);
        }

        public static ISecRsaCryptoServiceProvider Create(IRsaKey key)
        {
            return Implementation.CreateRsaCryptoServiceProvider(key);
        }
    }
}
