using System.Security.Cryptography;
using Fenvivia.Common.Cryptography;

internal sealed partial class RsaCipher
{
	private static RSACryptoServiceProvider CreateProvider(IRsaKey rsaKey)
	{
		var rsa = new RSACryptoServiceProvider();
		rsa.ImportParameters(RsaParameterConverter.ToCommonRsaParameters(rsaKey.Parameters));
		return rsa;
	}

	/// <summary>
	/// Drops the cached providers, so the next use of a key imports it again.
	/// </summary>
	public static void InvalidateCache()
	{
		s_rsaProviderCache.Clear();
	}
}
