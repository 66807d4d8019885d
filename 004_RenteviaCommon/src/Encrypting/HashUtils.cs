/*
 * Computes SHA-512 and SHA-256 digests, using the CryptoServiceProvider classes unless
 * EnvironmentUtils.BelowVista is true, when the managed classes are used instead. The Compute
 * methods dispose the algorithm they create, but callers of the Create methods own the instance
 * and must dispose it.
 */
using System.Security.Cryptography;
using EnvironmentUtils = Fenvivia.Common.Helpers.EnvironmentUtils;

namespace Rentevia.Common.Encrypting
{
	public class HashUtils
	{
		public static byte[] ComputeSHA512Hash(byte[] bytes)
		{
			using (SHA512 sha512 = HashUtils.CreateSHA512())
			{
				return sha512.ComputeHash(bytes);
			}
		}

		public static byte[] ComputeSHA256Hash(byte[] bytes)
		{
			using (SHA256 sha256 = HashUtils.CreateSHA256())
			{
				return sha256.ComputeHash(bytes);
			}
		}

		public static SHA512 CreateSHA512()
		{
			if (!EnvironmentUtils.BelowVista)
			{
				return new SHA512CryptoServiceProvider();
			}
			return new SHA512Managed();
		}

		public static SHA256 CreateSHA256()
		{
			if (!EnvironmentUtils.BelowVista)
			{
				return new SHA256CryptoServiceProvider();
			}
			return new SHA256Managed();
		}
	}
}
