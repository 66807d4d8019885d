/*
 * Defines the AES message format shared by the concrete AES providers: the derived class's Crypt
 * does the block transform, and this base adds an optional MAC in front of the ciphertext and
 * removes and checks it when decrypting. The IV belongs to the instance. It is generated on first
 * read unless a caller assigns one, and it is not stored in the output, so the decrypting side
 * must set it itself.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace Fenvivia.Common.Cryptography
{
	internal abstract class SecAesCryptoServiceProviderBase : SecCryptoServiceProvider, ISecAesCryptoServiceProvider
	{
		#region Constants

		/// <summary>
		/// BlockSize is 16 bytes, the AES block length, and it is used both as the IV length and as
		/// the spare room for padding in Encrypt.
		/// </summary>
		protected const int BlockSize = 16;
        protected const int FeedbackSize = 128;

		#endregion

		#region Fields

		private byte[] _iv;
		protected readonly IAesKey Key;
		protected readonly CipherMode CipherMode;
		protected readonly PaddingMode PaddingMode;

		#endregion

		#region Constructor

		public SecAesCryptoServiceProviderBase(IAesKey key, CipherMode cipherMode = CipherMode.CFB, PaddingMode paddingMode = PaddingMode.PKCS7)
		{
			this.Key = key;
			this.CipherMode = cipherMode;
			this.PaddingMode = paddingMode;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The first read creates a random 16-byte IV, and the same IV is then used for every later
		/// Encrypt or Decrypt call on this instance. Decrypt reads no IV from its input, so the IV
		/// used for encryption must be assigned here beforehand.
		/// </summary>
		public byte[] Iv
		{
			get
			{
				if (_iv == null)
					_iv = Random.GetBytes(BlockSize);
				
				return _iv;
			}
			set { _iv = value; }
		}

		#endregion

		#region Methods

		public override byte[] Encrypt(byte[] input, MacMode macMode = MacMode.Mac256)
		{
			byte[] result;
			// The extra 16 bytes leave room for a full padding block, and the result is trimmed to
			// the length that Crypt reports.
			byte[] outputData = new byte[input.Length + BlockSize];
			int outputLength = Crypt(input, 0, outputData, 0, input.Length, CryptoStreamMode.Write);
			result = CommonUtils.CopyByteArrayTo(outputData, 0, outputLength);

			if (macMode != MacMode.Disabled)
			{
				// The MAC is computed over the ciphertext and written in front of it. For example,
				// 20 plaintext bytes in a PKCS7 block mode become 32 bytes of ciphertext, and with
				// Mac256 the output is 64 bytes.
				byte[] macData = GetMac(result, macMode);
				using (MemoryStream stream = new MemoryStream())
				{
					stream.Write(macData, 0, macData.Length);
					stream.Write(result, 0, result.Length);
					result = stream.ToArray();
				}
			}
			return result;
		}

		public override byte[] Decrypt(byte[] input, MacMode macMode = MacMode.Mac256)
		{
			if (macMode != MacMode.Disabled)
			{
				// The MAC is split off the front and checked against the remaining ciphertext
				// before any decryption runs, so a mismatch throws InvalidMacException and nothing
				// is decrypted.
				int length = this.GetMacBytesNumber(macMode);
				byte[] headMac = CommonUtils.CopyByteArrayTo(input, 0, length);
				input = CommonUtils.CopyByteArrayTo(input, length, input.Length - length);
				if (!VerifyMac(headMac, input, macMode))
				{
					throw new InvalidMacException();
				}
			}
			byte[] outputData = new byte[input.Length];
			int outputLength = Crypt(input, 0, outputData, 0, input.Length, CryptoStreamMode.Read);
			return CommonUtils.CopyByteArrayTo(outputData, 0, outputLength);
		}

		public override byte[] GetMac256(byte[] input)
		{
			// The MAC uses HMAC-SHA256 keyed with Key.ForHashing, a separate key from the one
			// given to the cipher.
			return HashUtils.ComputeHash(HMAC.SHA256, input, Key.ForHashing);
		}

		public abstract int Crypt(byte[] input, int inputOffset, byte[] output, int outputOffset, int count, CryptoStreamMode streamMode);

		#endregion
	}
}
