/*
 * Implements the AES provider interface without encrypting anything: Crypt copies the bytes across
 * and, when writing, appends PKCS7-style padding, and Decrypt removes that padding again. The
 * macMode arguments are accepted but not read, so no MAC is added or checked, and GetMac256 is a
 * plain, unkeyed SHA-256.
 */
using System;
using System.Security.Cryptography;

namespace Fenvivia.Common.Cryptography
{
	internal class SecAesPlainServiceProvider : SecCryptoServiceProvider, ISecAesCryptoServiceProvider
	{
		#region Fields

		private readonly PaddingMode _paddingMode;

		#endregion

		#region Constructor

		public SecAesPlainServiceProvider(PaddingMode paddingMode = PaddingMode.PKCS7)
		{
			_paddingMode = paddingMode;
		} 

		public byte[] Iv { get; set; }
		#endregion


		#region Methods

		public override byte[] Encrypt(byte[] input, MacMode macMode = MacMode.Mac256)
		{
			// With PKCS7 the output is always rounded up to the next multiple of 16, by a whole
			// block when the length is already aligned: 20 bytes become 32 and 32 become 48.
			var output = new byte[_paddingMode == PaddingMode.PKCS7 ? input.Length + 16 - (input.Length % 16) : input.Length];
			this.Crypt(input, 0, output, 0, input.Length, CryptoStreamMode.Write);
			return output;
		}

		public override byte[] Decrypt(byte[] input, MacMode macMode = MacMode.Mac256)
		{
			try
			{
				var output = new byte[input.Length];
				this.Crypt(input, 0, output, 0, input.Length, CryptoStreamMode.Read);
				// The value of the last byte is taken as the padding length, so a 32-byte input
				// ending in 12 is cut down to 20 bytes. A value larger than the array makes the
				// resize throw, and that exception is wrapped below.
				if (_paddingMode == PaddingMode.PKCS7 && output.Length > 0)
					Array.Resize(ref output, output.Length - output[output.Length - 1]);
				return output;
			}
			catch (Exception e)
			{
				// Every failure reaches the caller as SecCryptoException, and only the original
				// message is kept.
				throw new SecCryptoException(e.Message);
			}
		}

		public int Crypt(byte[] input, int inputOffset, byte[] output, int outputOffset, int count, CryptoStreamMode streamMode)
		{
			CommonUtils.CopyByteArrayTo(input, inputOffset, count, output, outputOffset);

			if (streamMode == CryptoStreamMode.Write && _paddingMode == PaddingMode.PKCS7)
			{
				// paddingCount is between 1 and 16; a count of 20 gives 12 padding bytes, each
				// with the value 12.
				uint paddingCount = 16u - ((uint)count % 16u);

				byte[] padding = new byte[paddingCount];
				for (int i = 0; i < paddingCount; i++)
					padding[i] = (byte)paddingCount;
				CommonUtils.CopyByteArrayTo(padding,0, (int)paddingCount, output, outputOffset + count);
			}

			// The return value is the number of input bytes copied and does not include the
			// padding, so Encrypt sizes its output buffer itself.
			return count;
		}

		public override byte[] GetMac256(byte[] input)
		{
			return HashUtils.ComputeSHA256Hash(input);
		}

		public override void Dispose()
		{
		}

		#endregion
	}
}
