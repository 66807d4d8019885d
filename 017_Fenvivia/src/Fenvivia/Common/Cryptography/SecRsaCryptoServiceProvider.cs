/*
 * Performs RSA encryption, decryption and signature checks with a .NET RSACryptoServiceProvider,
 * using OAEP padding. Providers built from an IRsaKey are cached in a static, lock-guarded
 * dictionary, so instances made from the same key share one RSA object, and Dispose leaves that
 * object alone. The base class splits long messages into blocks and calls Crypt once for each
 * block.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Collections.Concurrent;

namespace Fenvivia.Common.Cryptography
{
	internal class SecRsaCryptoServiceProvider : SecRsaCryptoServiceProviderBase
	{
		#region Constants

		public const bool UseOaep = true;

		#endregion

		#region Fields

		public RSACryptoServiceProvider Rsa;
		/// <summary>
		/// The dictionary is keyed by IRsaKey, so two keys count as the same entry only under that
		/// type's Equals and GetHashCode.
		/// </summary>
		private static readonly System.Collections.Generic.Dictionary<IRsaKey, RSACryptoServiceProvider> _cache = new System.Collections.Generic.Dictionary<IRsaKey, RSACryptoServiceProvider>();

		#endregion

		#region Constructor

		public SecRsaCryptoServiceProvider(RSACryptoServiceProvider rsa)
		{
			this.Rsa = rsa;
		}

		public SecRsaCryptoServiceProvider(IRsaKey key)
		{
			// The lookup and the insert run under one lock, so two threads with the same key
			// cannot both create and add a provider.
			lock (_cache)
			{
				if (!_cache.TryGetValue(key, out Rsa))
				{
					// The provider is constructed with the 4096-bit constant, but ImportParameters
					// then replaces its key with the imported one, whose size is reported by
					// ActualKeySize.
					Rsa = new RSACryptoServiceProvider(SecRsaCryptoServiceProvider.KeySize);
					Rsa.ImportParameters(RSAUtilsImpl.ConvertFromFenviviaRSAToSystemRSA(key.Parameters));

					_cache.Add(key, Rsa);
				}
			}
		}

		#endregion

		#region Methods

		public override byte[] Crypt(byte[] data, CryptoStreamMode streamMode)
		{
			// Read decrypts and Write encrypts, both with OAEP padding; each call handles a single
			// RSA block.
			if (streamMode == CryptoStreamMode.Read)
				return Rsa.Decrypt(data, UseOaep);
			else
				return Rsa.Encrypt(data, UseOaep);
		}

		public override void Dispose()
		{

		}


		#region Accessors

		/// <summary>
		/// Reports the size of the key actually imported, which can differ from the KeySize
		/// constant.
		/// </summary>
		public override int ActualKeySize { get { return this.Rsa.KeySize; } }

		#endregion

		public override bool Verify(byte[] plain, HMAC hashAlg, byte[] signature)
		{
			string hashAlgName;
			// Converts the enum into the algorithm name that VerifyData accepts; any other value
			// throws ArgumentException before the signature is checked.
			switch (hashAlg)
			{
				case HMAC.MD5:
					hashAlgName = "MD5";
					break;
				case HMAC.SHA1:
					hashAlgName = "SHA1";
					break;
				case HMAC.SHA256:
					hashAlgName = "SHA256";
					break;
				case HMAC.SHA512:
					hashAlgName = "SHA512";
					break;
				default:
					throw new System.ArgumentException("Wrong hash algorithm");
			}
			return Rsa.VerifyData(plain, hashAlgName, signature);
		}
		public static void InvalidateCache()
		{
			_cache.Clear();
		}
		#endregion
	}
}
