/*
 * Checks RSA signatures against one fixed public key. The string overload UTF-8 encodes the text
 * and Base64-decodes the signature. The byte overload builds a provider from the key and verifies
 * with HMAC.SHA1.
 */
using Fenvivia.Common.Cryptography;
using System;
using System.Text;

namespace Fenvivia.Common.Helpers
{
	public static class SignatureVerifier
	{
		public static bool  VerifyRsaData(string plain, string signature)
		{
			// A signature that is not valid Base64 throws FormatException instead of returning
			// false.
			bool res = VerifyRsaData(Encoding.UTF8.GetBytes(plain), Convert.FromBase64String(signature));
			return res;
		}

        public static bool VerifyRsaData(byte[] plain, byte[] signature)
		{
			IRsaKey key = new RsaPublicKey("MT4sAgAB/qtkJr13XM4xEHmU+dTU3XbyFVFBoiGuTv6BaWNgEhgaI5dFIhFUYjIuJJ9lB+cRpBxj3N9ruOzOmAeufcFS+rU+h3mTg5zKqa5Gipaz");
			ISecRsaCryptoServiceProvider provider = CryptoServiceProviderFactory.Create(key);

			bool res = provider.Verify(plain, HMAC.SHA1, signature);
			return res;
		}
	}
}
