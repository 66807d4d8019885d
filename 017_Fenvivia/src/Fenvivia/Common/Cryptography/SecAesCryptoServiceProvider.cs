/*
 * Encrypts and decrypts AES data into caller-supplied buffers. The CFB mode runs through
 * BouncyCastle, and every other mode runs through a .NET AesCryptoServiceProvider. The .NET
 * algorithm objects sit in a static cache keyed by key size, cipher mode and padding, so every
 * instance with the same settings shares one object. The key bytes and the IV are passed in on
 * every transform, so the shared object never holds a particular key. Key and Iv are inherited
 * members, and InvalidateCache empties the shared cache.
 */
using System.Collections.Concurrent;
using System.Security.Cryptography;
using AesCryptoServiceProvider = System.Security.Cryptography.AesCryptoServiceProvider;
using SymmetricAlgorithm = System.Security.Cryptography.SymmetricAlgorithm;

namespace Fenvivia.Common.Cryptography
{
	internal class SecAesCryptoServiceProvider : AesCryptoBase
	{
		#region Fields

		private readonly SymmetricAlgorithm _aes;
		/// <summary>
		/// Entries are created on first use and kept until InvalidateCache is called; instances
		/// that already hold a reference keep using it after the cache is cleared.
		/// </summary>
		private static readonly ConcurrentDictionary<string, SymmetricAlgorithm> _aesCache = new ConcurrentDictionary<string, SymmetricAlgorithm>();

		#endregion

		#region Constructor

		public SecAesCryptoServiceProvider(IAesKey key, CipherMode cipherMode = CipherMode.CFB, PaddingMode paddingMode = PaddingMode.PKCS7)
			: base(key, cipherMode, paddingMode)
		{
			// For a 256-bit key with CFB and PKCS7, the cache key is "256CFBPKCS7"; the key bytes
			// are not part of it.
			var cacheKey = string.Format("{0}{1}{2}", key.KeySize, cipherMode, paddingMode);
			// If two threads race, GetOrAdd can run the factory twice, but only one object is
			// stored and returned to both.
			_aes = _aesCache.GetOrAdd(cacheKey, s => CreateAes(key, cipherMode, paddingMode));
		}

		#endregion

		#region Methods

		public override int Crypt(byte[] input, int inputOffset, byte[] output, int outputOffset, int count, CryptoStreamMode streamMode)
		{
			try
			{
				int result = 0;
				if (_aes.Mode == System.Security.Cryptography.CipherMode.CFB)
				{
					// On the CFB path the cached .NET object is only used to read the mode; its
					// padding setting is not applied here.
					var keyParam = new Org.BouncyCastle.Crypto.Parameters.ParametersWithIV(
						new Org.BouncyCastle.Crypto.Parameters.KeyParameter(Key.ForEncryption),
						this.Iv);

					// A new cipher is built on each call, so no feedback state carries over
					// between calls. Every call made by the same instance starts from the same IV.
					var cfbEngine = new Org.BouncyCastle.Crypto.BufferedBlockCipher(
						new Org.BouncyCastle.Crypto.Modes.CfbBlockCipher(
							new Org.BouncyCastle.Crypto.Engines.AesFastEngine(),
							128));

					if (streamMode == CryptoStreamMode.Write)
					{
						cfbEngine.Init(true, keyParam);
						result = cfbEngine.ProcessBytes(input, inputOffset, count, output, outputOffset);
						// ProcessBytes writes only the blocks it has completed, and DoFinal
						// flushes whatever is still buffered, so the sum of the two is the total
						// number of bytes written.
						result += cfbEngine.DoFinal(output, outputOffset + result);
					}
					else
					{
						cfbEngine.Init(false, keyParam);
						result = cfbEngine.ProcessBytes(input, inputOffset, count, output, outputOffset);
						result += cfbEngine.DoFinal(output, outputOffset + result);
					}
				}
				else
				{
					if (streamMode == CryptoStreamMode.Write)
					{
						var encryptor = _aes.CreateEncryptor(Key.ForEncryption, this.Iv);
						// The whole blocks go through TransformBlock, and the remainder goes
						// through TransformFinalBlock, which adds the padding. With 40 bytes and a
						// 16-byte block, 32 bytes go direct and 8 go to the final block, which
						// PKCS7 pads to 16, giving 48.
						int bufferCount = count / encryptor.InputBlockSize;
						int directMethodLength = bufferCount * encryptor.InputBlockSize;

						if (directMethodLength > 0)
							result = encryptor.TransformBlock(input, inputOffset, directMethodLength, output, outputOffset);

						// TransformFinalBlock runs even when the remainder is empty, so with PKCS7
						// a 32-byte input still gets a full padding block and produces 48 bytes.
						var indirectMethodResult = encryptor.TransformFinalBlock(input, inputOffset + directMethodLength, count - directMethodLength);

						CommonUtils.CopyByteArrayTo(indirectMethodResult, 0, indirectMethodResult.Length, output, outputOffset + result);
						result += indirectMethodResult.Length;
					}
					else
					{
						var decryptor = _aes.CreateDecryptor(Key.ForEncryption, this.Iv);
						// The length is rounded up to whole blocks, so 40 becomes 48; ciphertext
						// that is already block-aligned is passed through with its own length.
						int bufferCount = count / decryptor.InputBlockSize;

						if ((count % decryptor.InputBlockSize) > 0)
							bufferCount++;

						int directMethodLength = bufferCount * decryptor.InputBlockSize;

						// Without padding, TransformBlock writes straight into the output.
						// Otherwise TransformFinalBlock strips the padding and returns a shorter
						// array, which is then copied across.
						if (_aes.Padding == System.Security.Cryptography.PaddingMode.None)
						{
							result = decryptor.TransformBlock(input, inputOffset, directMethodLength, output, outputOffset);
						}
						else
						{
							byte[] indirectMethodResult = decryptor.TransformFinalBlock(input, inputOffset, directMethodLength);
							CommonUtils.CopyByteArrayTo(indirectMethodResult, 0, indirectMethodResult.Length, output, outputOffset);
							result = indirectMethodResult.Length;
						}
					}
				}
				return result;
			}
			catch (CryptographicException)
			{
				// Any CryptographicException thrown by the .NET transforms, including one caused
				// by a bad key or by corrupt data, reaches the caller as InvalidPaddingException,
				// and the original exception is discarded.
				throw new InvalidPaddingException();
			}
		}

		public override void Dispose()
		{
			// Doesn't need to dispose as it's cached
		}

		/// <summary>
		/// Clears the shared cache, and later instances create fresh algorithm objects.
		/// </summary>
		public static void InvalidateCache()
		{
			_aesCache.Clear();
		}

		private static SymmetricAlgorithm CreateAes(IAesKey key, CipherMode cipherMode, PaddingMode paddingMode)
		{
			return new AesCryptoServiceProvider()
			{
				KeySize = key.KeySize,
				Mode = (System.Security.Cryptography.CipherMode)cipherMode,
				Padding = (System.Security.Cryptography.PaddingMode)paddingMode
			};
		}
		#endregion
	}
}
