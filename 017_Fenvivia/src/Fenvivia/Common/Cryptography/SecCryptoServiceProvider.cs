/*
 * Provides the MAC handling shared by the AES and RSA providers. GetMac always computes the full
 * 256-bit MAC through the subclass's GetMac256 and then reduces it for the shorter modes.
 * GetMacBytesNumber reports how many bytes that MAC takes in a message, and VerifyMac recomputes
 * the MAC and compares it in constant time.
 */
using Org.BouncyCastle.Crypto.Macs;

namespace Fenvivia.Common.Cryptography
{
	internal abstract class SecCryptoServiceProvider : ISecCryptoServiceProvider
	{
		#region Methods

		public abstract byte[] Encrypt(byte[] input, MacMode macMode = MacMode.Mac256);

		public abstract byte[] Decrypt(byte[] input, MacMode macMode = MacMode.Mac256);

		public abstract void Dispose();

		public abstract byte[] GetMac256(byte[] input);

		/// <summary>
		/// Mac16, Mac32 and Mac64 take 2, 4 and 8 bytes; every other mode, including Mac256, takes
		/// 32. These lengths must match what GetMac produces, because Decrypt slices exactly this
		/// many bytes off the message.
		/// </summary>
		public int GetMacBytesNumber(MacMode macMode)
		{
			switch (macMode)
			{
				case MacMode.Mac16:
					return 2;

				case MacMode.Mac32:
					return 4;

				case MacMode.Mac64:
					return 8;

				default:
					return 32;
			}
		}

		public byte[] GetMac(byte[] input, MacMode macMode)
		{
			byte[] mac = GetMac256(input);

			// For the short modes, the 32-byte MAC is reduced by HashUtils and turned into bytes
			// with BitConverter, whose byte order follows the machine's endianness; Mac256 and any
			// other mode return the full MAC unchanged.
			switch (macMode)
			{
				case MacMode.Mac16:
					mac = System.BitConverter.GetBytes(HashUtils.Mac16(mac));
					break;
				case MacMode.Mac32:
					mac = System.BitConverter.GetBytes(HashUtils.Mac32(mac));
					break;
				case MacMode.Mac64:
					mac = System.BitConverter.GetBytes(HashUtils.Mac64(mac));
					break;
			}
			return mac;
		}

		public bool VerifyMac(byte[] mac, byte[] data, MacMode macMode)
		{
			byte[] hash = this.GetMac(data, macMode);
			// A MAC whose length differs from the recomputed one fails immediately inside
			// ConstantTimeCompare.
			return HashUtils.Implementation.ConstantTimeCompare(mac, hash);
		}

		#endregion
	}
}
