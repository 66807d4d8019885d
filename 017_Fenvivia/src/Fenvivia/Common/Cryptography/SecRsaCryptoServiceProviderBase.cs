/*
 * Turns single-block RSA operations into whole-message encryption and decryption. Encrypt puts an
 * optional unkeyed SHA-256-based MAC in front of the plaintext, cuts the result into
 * BlockLength-byte chunks and concatenates the encrypted chunks. Decrypt cuts the ciphertext into
 * KeyLength-byte chunks, joins the decrypted pieces, then removes the MAC and checks it against
 * the plaintext. The derived class supplies Crypt for a single block and Verify for signatures.
 */
using System;
using System.Linq;
using System.Security.Cryptography;

namespace Fenvivia.Common.Cryptography
{
	internal abstract class SecRsaCryptoServiceProviderBase : SecCryptoServiceProvider, ISecRsaCryptoServiceProvider
	{
		#region Constants

		/// <summary>
		/// KeySize is in bits, so KeyLength is 512 bytes and BlockLength is 512 - 72 = 440 bytes;
		/// BlockSize is 3520, which is 440 × 8 bits.
		/// </summary>
		public const int KeySize = 4096; // Keysize in Bit
		public const int BlockSize = 3520;
		#endregion

		#region Methods

		public static int KeyLength { get { return KeySize / 8; } }

		/// <summary>
		/// This is the number of plaintext bytes encrypted per block. Decrypt expects each
		/// encrypted block to take KeyLength bytes, which matches the output size of a 4096-bit
		/// key.
		/// </summary>
		public int BlockLength { get { return (KeySize / 8) - 72; } }
		
		public override byte[] Encrypt(byte[] data, MacMode macMode = MacMode.Mac256)
		{
			// Unlike the AES providers, the RSA MAC is computed over the plaintext, not over the
			// ciphertext, and it is encrypted together with the data.
			if (macMode != MacMode.Disabled)
			{
				byte[] macData = this.GetMac(data, macMode);
				using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
				{
					stream.Write(macData, 0, macData.Length);
					stream.Write(data, 0, data.Length);
					data = stream.ToArray();
				}
			}

			// Data shorter than 440 bytes is encrypted in one call. Data of exactly 440 bytes goes
			// through the loop as a single block and gives the same result.
			if (data.Length < BlockLength)
				return this.Crypt(data, CryptoStreamMode.Write);
			else
			{
				using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
				{
					// For 1000 bytes, ceil(1000 / 440) = 3 blocks of 440, 440 and 120 bytes; with
					// a 4096-bit key each one encrypts to 512 bytes, giving 1536.
					int blocks = (int)Math.Ceiling((double)data.Length / (double)(BlockLength));
					for (int i = blocks - 1, j = 0; j <= i; j++)
					{
						int offset = j * BlockLength;
						int length = (j < i) ? BlockLength : (data.Length - offset);

						byte[] blockData = CommonUtils.CopyByteArrayTo(data, offset, length);
						byte[] block = this.Crypt(blockData, CryptoStreamMode.Write);

						stream.Write(block, 0, block.Length);
					}
					return stream.ToArray();
				}
			}
		}

		public override byte[] Decrypt(byte[] data, MacMode macMode = MacMode.Mac256)
		{
			byte[] result;
			// Input of up to 512 bytes is decrypted as a single block. Longer input is split into
			// 512-byte slices, so valid ciphertext must be a whole multiple of KeyLength.
			if (data.Length <= KeyLength)
				result = this.Crypt(data, CryptoStreamMode.Read);
			else
			{
				using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
				{
					// For 1536 bytes, this gives 3 slices at offsets 0, 512 and 1024.
					int keyBlocks = (int)Math.Ceiling((double)data.Length / (double)KeyLength);
					for (int i = keyBlocks - 1, j = 0; j <= i; j++)
					{
						int offset = j * KeyLength;

						byte[] blockData = CommonUtils.CopyByteArrayTo(data, offset, KeyLength);
						byte[] block = Crypt(blockData, CryptoStreamMode.Read);

						stream.Write(block, 0, block.Length);
					}
					result = stream.ToArray();
				}
			}
			if (macMode != MacMode.Disabled)
			{
				// The MAC is checked only after all blocks are decrypted; a mismatch, caused for
				// example by decrypting with the wrong private key, throws SecCryptoException.
				int length = GetMacBytesNumber(macMode);
				byte[] headMac = CommonUtils.CopyByteArrayTo(result, 0, length);
				result = CommonUtils.CopyByteArrayTo(result, length, result.Length - length);
				if (!this.VerifyMac(headMac, result, macMode))
				{
					throw new SecCryptoException("Wrong Private FileKey!");
				}
			}
			return result;
		}

		public override byte[] GetMac256(byte[] input)
		{
			return HashUtils.ComputeSHA256Hash(input);
		}

		// This is to make crypt bytes just single push
		public abstract byte[] Crypt(byte[] data, CryptoStreamMode streamMode);

		// Verify Signature
		public abstract bool Verify(byte[] plain, HMAC hmac, byte[] signature);


		#region Accessors

		public abstract int ActualKeySize { get; }

		#endregion

		#endregion
	}
}
