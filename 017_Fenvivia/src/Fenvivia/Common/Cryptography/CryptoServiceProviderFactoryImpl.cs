/*
 * Builds the AES and RSA provider objects that this factory hands out, and lets callers empty the
 * static caches those provider classes keep. AES requests go to SecAesCryptoServiceProvider and
 * RSA requests go to RsaCipher, and each invalidate call clears the cache of the matching class.
 */
using System.Security.Cryptography;

namespace Fenvivia.Common.Cryptography
{
	internal class CryptoServiceProviderFactoryImpl : AbstractCryptoServiceProviderFactory
	{
		public override ISecAesCryptoServiceProvider CreateAesAesCryptoServiceProvider(IAesKey key, CipherMode cipherMode = CipherMode.CFB, PaddingMode paddingMode = PaddingMode.PKCS7)
		{
			return new SecAesCryptoServiceProvider(key, cipherMode, paddingMode);
		}


		public override ISecRsaCryptoServiceProvider CreateRsaCryptoServiceProvider(IRsaKey key)
		{
			return new RsaCipher(key);
		}


		public override void InvalidateRsaCache()
		{
			RsaCipher.InvalidateCache();
		}


		public override void InvalidateAesCache()
		{
			SecAesCryptoServiceProvider.InvalidateCache();
		}
	}
}
