/*
 * Provides MAC sizing, shortening and checking on top of a subclass's GetMac256. GetMac returns
 * that result unchanged, or for Md16, Md32 and Md64 the bytes of the value HashUtils derives from
 * it. VerifyMac recomputes the MAC and compares the two in constant time.
 */
using System;

using Fenvivia.Common.Cryptography;


// ReSharper disable once CheckNamespace
internal abstract class CryptoProviderBase : ISecCryptoServiceProvider, IDisposable
{
	public int GetMacBytesNumber(MacMode mode)
	{
		switch (mode)
		{
			case MacMode.Md16: return 2;
			case MacMode.Md32: return 4;
			case MacMode.Md64: return 8;
			default:
				// Default and any other mode use 32 bytes, matching GetMac, which leaves the
				// GetMac256 result unchanged for them.
				return 32;
		}
	}
	public abstract byte[] Encrypt(byte[] value, MacMode mode = MacMode.Default);
	public abstract byte[] Decrypt(byte[] value, MacMode mode = MacMode.Default);
	public abstract void Dispose();
	public abstract byte[] GetMac256(byte[] value);

	public byte[] GetMac(byte[] value, MacMode mode)
	{
		var result = GetMac256(value);
		switch (mode)
		{
			case MacMode.Md16:
				// BitConverter gives the bytes in the machine's byte order.
				result = BitConverter.GetBytes(HashUtils.Mac16(result));
				break;

			case MacMode.Md32:
				result = BitConverter.GetBytes(HashUtils.Mac32(result));
				break;

			case MacMode.Md64:
				result = BitConverter.GetBytes(HashUtils.Mac64(result));
				break;
		}
		return result;
	}

	public bool VerifyMac(byte[] mac, byte[] value, MacMode mode)
	{
		var calculatedMac = GetMac(value, mode);
		return HashUtils.Implementation.ConstantTimeCompare(mac, calculatedMac);
	}
}
