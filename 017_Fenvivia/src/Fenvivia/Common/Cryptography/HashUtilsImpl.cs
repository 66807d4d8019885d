/*
 * Supplies hashing for the library: keyed HMACs chosen by an enum, plain SHA-512, SHA-256 and MD5
 * digests, and a byte comparison whose running time does not depend on where the inputs differ.
 * The static OS-version flags are computed once when the class loads. Of these flags, only
 * BelowVista is read here, to choose between the managed SHA classes and the CryptoServiceProvider
 * SHA classes. The instance overrides wrap the static factories and dispose each algorithm object
 * after a single ComputeHash call.
 */
using System;
using System.Security.Cryptography;

namespace Fenvivia.Common.Cryptography
{
	internal class HashUtilsImpl : AbstractHashUtils
	{
		#region Fields

		/// <summary>
		/// Indicates if the Environment is older than Vista.
		/// </summary>
		/// <remarks>
		/// Returns <see langword="true" /> if the platform of 
		/// <see cref="System.Environment.OSVersion"/> is not Windows NT or its version is &lt; 6.0 (Vista), otherwise <see langword="false" />.
		/// </remarks>
		public static bool BelowVista = Environment.OSVersion.Platform != PlatformID.Win32NT || Environment.OSVersion.Version.Major < 6;
		/// <summary>
		/// Indicates if the Environment is older than Windows 7.
		/// </summary>
		/// <remarks>
		/// Returns <see langword="true" /> if the version of 
		/// <see cref="System.Environment.OSVersion"/> is &lt; 6.1 (Windows 7), otherwise <see langword="false" />.
		/// </remarks>
		public static bool BelowSeven = Environment.OSVersion.Version.Major < 6 || (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor < 1);

		/// <summary>
		/// Indicates if the Environment is older than Windows 8.
		/// </summary>
		/// <remarks>
		/// Returns <see langword="true" /> if the version of 
		/// <see cref="System.Environment.OSVersion"/> is &lt; 6.2 (Windows 8), otherwise <see langword="false" />.
		/// </remarks>
		public static bool BelowEight = Environment.OSVersion.Version.Major < 6 || (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor < 2);

		#endregion

		#region Methods

		/// <summary>
		/// Creates the HMAC.
		/// </summary>
		/// <param name="hmac">The HMAC type.</param>
		/// <param name="key">The key to use.</param>
		/// <returns>The provider.</returns>
		public static System.Security.Cryptography.HMAC GetHMAC(Cryptography.HMAC hmac, byte[] key)
		{
			// Maps the library's HMAC enum to the matching .NET class; any value outside these
			// four throws rather than falling back to a default.
			switch (hmac)
			{
				case Cryptography.HMAC.MD5:
					return new HMACMD5(key);

				case Cryptography.HMAC.SHA1:
					return new HMACSHA1(key);

				case Cryptography.HMAC.SHA256:
					return new HMACSHA256(key);

				case Cryptography.HMAC.SHA512:
					return new HMACSHA512(key);

				default:
					throw new Exception("Unknown HMAC");
			}
		}


		/// <summary>
		/// Creates the HMAC.
		/// </summary>
		/// <param name="hmac">The HMAC type.</param>
		/// <returns>The provider.</returns>
		public static System.Security.Cryptography.HMAC GetHMAC(Cryptography.HMAC hmac)
		{
			// The parameterless .NET HMAC constructors create a random key, so a caller that needs
			// to reproduce the MAC must read the Key from the returned object.
			switch (hmac)
			{
				case Cryptography.HMAC.MD5:
					return new HMACMD5();

				case Cryptography.HMAC.SHA1:
					return new HMACSHA1();

				case Cryptography.HMAC.SHA256:
					return new HMACSHA256();

				case Cryptography.HMAC.SHA512:
					return new HMACSHA512();

				default:
					throw new Exception("Unknown HMAC");
			}
		}


		public override byte[] ComputeHash(Cryptography.HMAC hmac, byte[] data, byte[] key)
		{
			// The HMAC object is created for a single computation and disposed when it returns, so
			// nothing is shared between calls.
			using (var algo = GetHMAC(hmac, key))
				return algo.ComputeHash(data);
		}


		public override byte[] ComputeSHA512Hash(byte[] input)
		{
			using (var sha = CreateSHA512())
				return sha.ComputeHash(input);
		}


		public override byte[] ComputeSHA256Hash(byte[] input)
		{
			using (var sha = CreateSHA256())
				return sha.ComputeHash(input);
		}


		public override byte[] ComputeMD5Hash(byte[] input)
		{
			using (MD5 md5 = MD5.Create())
				return md5.ComputeHash(input);
		}


		/// <summary>
		/// Inputs of different lengths return false at once. Inputs of equal length are always
		/// scanned in full, so the time taken does not show the position of the first difference.
		/// </summary>
		public override bool ConstantTimeCompare(byte[] data1, byte[] data2)
		{
			int result = 0;

			if (data1.Length != data2.Length)
				return false;

			// Every differing bit stays set in result. For example, {1,2} against {1,3} gives 0 |
			// (2^3) = 1, so the method returns false.
			for (int i = 0; i < data1.Length; i++)
				result |= data1[i] ^ data2[i];

			return result == 0;
		}


		public static SHA512 CreateSHA512()
		{
			// Which class is used depends only on the flag computed at load time; both return
			// SHA512, so callers see the same interface either way.
			if (BelowVista)
				return new SHA512Managed();
			else
				return new SHA512CryptoServiceProvider();
		}


		public static SHA256 CreateSHA256()
		{
			if (BelowVista)
				return new SHA256Managed();
			else
				return new SHA256CryptoServiceProvider();
		}

		#endregion
	}
}
