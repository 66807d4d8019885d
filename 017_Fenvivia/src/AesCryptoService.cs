/*
 * Implements Crypt with AES along one of two paths, chosen by the configured mode. CFB goes
 * through a BouncyCastle buffered CFB cipher with 128-bit feedback. Every other mode uses a .NET
 * SymmetricAlgorithm, whose encryptor or decryptor is built on each call from Key.ForEncryption
 * and the instance IV. These algorithm objects sit in a static dictionary keyed by key size, mode
 * and padding, so instances with equal settings share one object even when their keys differ. Any
 * CryptographicException raised inside Crypt is rethrown as InvalidPaddingException.
 */
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Parameters;
using System.Collections.Concurrent;
using System.Security.Cryptography;

using Fenvivia.Common;
using Fenvivia.Common.Cryptography;

using CipherMode = System.Security.Cryptography.CipherMode;
using PaddingMode = Fenvivia.Common.Cryptography.PaddingMode;
using CryptoStreamMode = Fenvivia.Common.Cryptography.CryptoStreamMode;


// ReSharper disable once CheckNamespace
internal sealed class AesCryptoService : AesCipherBase
{
	#region Fields

	/// <summary>
	/// Process-wide cache. Under a race, GetOrAdd may call CreateAlgorithm more than once, but only
	/// one result is kept per key.
	/// </summary>
	private static readonly ConcurrentDictionary<string, SymmetricAlgorithm> _symmetricAlgorithmDictionary = new ConcurrentDictionary<string, SymmetricAlgorithm>();

	private readonly SymmetricAlgorithm _providerInstance;

	#endregion

	#region Constructors

	public AesCryptoService(IAesKey key, Fenvivia.Common.Cryptography.CipherMode mode = Fenvivia.Common.Cryptography.CipherMode.CFB, PaddingMode padding = PaddingMode.PKCS7)
    :
    base(key, mode, padding)
	{
		// The map key holds only the key size, mode and padding; the key bytes are passed
		// separately to each transform inside Crypt.
		var keyForMap = string.Format(StringResources.GetString(-1394396432), key.KeySize, mode, padding);
		_providerInstance = _symmetricAlgorithmDictionary.GetOrAdd(keyForMap, n => CreateAlgorithm(key, mode, padding));
	}

	#endregion

	#region Methods

	public override int Crypt(byte[] inputBuffer, int inputOffset, byte[] outputBuffer, int outputOffset, int inputCount, CryptoStreamMode mode)
	{
		try
		{
			var len = 0;

			// The cached object's Mode, set in CreateAlgorithm from the cast mode, picks the path;
			// the padding setting plays no part on the CFB path.
			if(_providerInstance.Mode == System.Security.Cryptography.CipherMode.CFB)
			{
				var parametersWithIv = new ParametersWithIV(new KeyParameter(Key.ForEncryption), Iv);

				// With a 128-bit segment, CFB works as a stream mode: DoFinal writes whatever is
				// still buffered, so len ends up equal to inputCount.
				var cipher = new BufferedBlockCipher(new CfbBlockCipher(new AesFastEngine(), 128));

				if (mode == CryptoStreamMode.Encrypt)
				{
					cipher.Init(true, parametersWithIv);
					len  = cipher.ProcessBytes(inputBuffer, inputOffset, inputCount, outputBuffer, outputOffset);
					len += cipher.DoFinal(outputBuffer, outputOffset + len);
				}
				else
				{
					cipher.Init(false, parametersWithIv);
					len  = cipher.ProcessBytes(inputBuffer, inputOffset, inputCount, outputBuffer, outputOffset);
					len += cipher.DoFinal(outputBuffer, outputOffset + len);
				}
			}
			else
			{
				if (mode == CryptoStreamMode.Encrypt)
				{
					var transform = _providerInstance.CreateEncryptor(Key.ForEncryption, Iv);

					// Splits the input into whole blocks and a remainder; 37 bytes with 16-byte
					// blocks gives valueToPad 5 and cipherLength 32.
					var valueToPad = inputCount % transform.InputBlockSize;
					var cipherLength = inputCount - valueToPad;

					// just encrypt blocks without padding
					if (cipherLength > 0)
					{
						len = transform.TransformBlock(inputBuffer, inputOffset, 
							cipherLength, outputBuffer, outputOffset);
					}

					// The 0 to 15 leftover bytes go through TransformFinalBlock, which adds the
					// padding. With PKCS7, 37 bytes encrypt to 48, and 32 bytes also become 48
					// because a full padding block is added.
					var halfPadded = transform.TransformFinalBlock(inputBuffer, inputOffset + cipherLength, inputCount - cipherLength);
					CommonUtils.CopyByteArrayTo(halfPadded, 0, halfPadded.Length, outputBuffer, outputOffset + len);
					len += halfPadded.Length;
				}
				else
				{
					var transform = _providerInstance.CreateDecryptor(Key.ForEncryption, Iv);

					// Rounds the count up to whole blocks; 48 bytes give 3 blocks and a
					// cipherLength of 48.
					var blocks = inputCount / transform.InputBlockSize;
					if (inputCount % transform.InputBlockSize > 0)
					{
						blocks++;
					}
					var cipherLength = blocks * transform.InputBlockSize;

					// Without padding every decrypted byte is plaintext, so TransformBlock is
					// enough. Otherwise TransformFinalBlock strips the padding and returns the
					// shorter plaintext, whose length becomes len.
					if (_providerInstance.Padding == System.Security.Cryptography.PaddingMode.None)
					{
						len = transform.TransformBlock(inputBuffer, inputOffset,
              cipherLength, outputBuffer, outputOffset);
					}
					else
					{
						var plainBytes = transform.TransformFinalBlock(inputBuffer, inputOffset, cipherLength);
						CommonUtils.CopyByteArrayTo(plainBytes, 0, plainBytes.Length, outputBuffer, outputOffset);

						len = plainBytes.Length;
					}
				}
			}

			return len;
		}
		catch (CryptographicException)
		{
			// Errors such as a padding check that fails during decryption reach the caller as
			// InvalidPaddingException.
			throw new InvalidPaddingException();
		}
  }

  /// <summary>
  /// Holds nothing to release; the algorithm objects belong to the shared static cache and outlive
  /// any one instance.
  /// </summary>
  public override void Dispose()
  {
  }

  #endregion

  #region Factories

  private static SymmetricAlgorithm CreateAlgorithm(IAesKey key, Fenvivia.Common.Cryptography.CipherMode mode, PaddingMode padding)
	{
		// The casts map by numeric enum value, so each library mode and padding becomes the .NET
		// member that has the same number.
		return new System.Security.Cryptography.AesCryptoServiceProvider
		{
			Mode = (CipherMode)mode,
			Padding = (System.Security.Cryptography.PaddingMode)padding,
			KeySize = key.KeySize,
		};
	}

  #endregion
}
