namespace Fenvivia.Common.Cryptography
{
    public static partial class RSAUtils
    {
        // The begin and end markers carry the line breaks around the base64 body, so a body read
        // back without them still parses; the footers are the bare markers that PemWriter writes.
        private const string PemBeginPrivateKey = "-----BEGIN RSA PRIVATE KEY-----\n";
        private const string PemEndPrivateKey = "\n-----END RSA PRIVATE KEY-----";
        private const string PemFooterPrivateKey = "-----END RSA PRIVATE KEY-----";
        private const string PemBeginPublicKey = "-----BEGIN PUBLIC KEY-----\n";
        private const string PemEndPublicKey = "\n-----END PUBLIC KEY-----";
        private const string PemFooterPublicKey = "-----END PUBLIC KEY-----";

        public static RSAParameters ConvertPemToRSAParameters(string pem, bool includePrivateKey)
        {
            return ConvertPemToRSAParameters(pem, RsaKey.KeySize, includePrivateKey);
        }

        public static string ConvertRSAParametersToPem(RSAParameters rsaParameters, bool includePrivateKey, bool includeHeaderAndFooter)
        {
            return ConvertRSAParametersToPem(rsaParameters, RsaKey.KeySize, includePrivateKey, includeHeaderAndFooter);
        }
    }
}
