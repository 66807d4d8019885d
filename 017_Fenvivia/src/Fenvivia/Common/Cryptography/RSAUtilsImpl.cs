/*
 * Creates RSA key material with the .NET provider and converts key parameters between the .NET
 * RSAParameters struct and the library's own RSAParameters type, field by field. The rest of the
 * library stores keys in the library type and converts them back before importing them into an
 * RSACryptoServiceProvider.
 */
using System.Security.Cryptography;

namespace Fenvivia.Common.Cryptography
{
	internal class RSAUtilsImpl : AbstractRSAUtils
	{
		public override RSAParameters Create(int keySize, bool includePrivateKey)
		{
			RSACryptoServiceProvider rsacsp = new RSACryptoServiceProvider(keySize);

			// When includePrivateKey is false, ExportParameters fills only Modulus and Exponent,
			// and the private fields in the converted result stay null.
			System.Security.Cryptography.RSAParameters parameters = rsacsp.ExportParameters(includePrivateKey);

			return ConvertFromSystemRSAToFenviviaRSA(parameters);
		}

		public static System.Security.Cryptography.RSAParameters ConvertFromFenviviaRSAToSystemRSA(Fenvivia.Common.Cryptography.RSAParameters secParams)
		{
			// Only the array references are assigned, so the two structures share the same byte
			// arrays afterwards.
			return new System.Security.Cryptography.RSAParameters()
			{
				D = secParams.D,
				DP = secParams.DP,
				DQ = secParams.DQ,
				Exponent = secParams.Exponent,
				InverseQ = secParams.InverseQ,
				Modulus = secParams.Modulus,
				P = secParams.P,
				Q = secParams.Q,
			};
		}

		public static Fenvivia.Common.Cryptography.RSAParameters ConvertFromSystemRSAToFenviviaRSA(System.Security.Cryptography.RSAParameters secParams)
		{
			return new Fenvivia.Common.Cryptography.RSAParameters()
			{
				D = secParams.D,
				DP = secParams.DP,
				DQ = secParams.DQ,
				Exponent = secParams.Exponent,
				InverseQ = secParams.InverseQ,
				Modulus = secParams.Modulus,
				P = secParams.P,
				Q = secParams.Q,
			};
		}
	}
}
