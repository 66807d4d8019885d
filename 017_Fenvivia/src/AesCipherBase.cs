/*
 * Wraps a block cipher supplied by a subclass into message-level encryption with an optional MAC.
 * Encrypt runs Crypt over the whole input and trims the output to the length Crypt reports. Unless
 * MacMode.None is given, it then puts a MAC computed over the ciphertext in front. Decrypt removes
 * that prefix and checks it before calling Crypt. Key, block mode and padding are fixed at
 * construction. The IV is created on first use and kept on the instance, so every Crypt call on
 * one instance uses the same IV unless Iv is set.
 */
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Parameters;
using System;
using System.IO;

using Fenvivia.Common;
using Fenvivia.Common.Cryptography;

using CipherMode = System.Security.Cryptography.CipherMode;
using PaddingMode = Fenvivia.Common.Cryptography.PaddingMode;


// ReSharper disable once CheckNamespace
internal abstract class AesCipherBase : CryptoProviderBase, ISecAesCryptoServiceProvider
{
  /// <summary>
  /// Filled on first read of Iv with 16 random bytes, one AES block, and reused by every later
  /// Crypt call on this instance.
  /// </summary>
  private byte[] _iv;

	protected readonly IAesKey Key;
	protected readonly Fenvivia.Common.Cryptography.CipherMode BlockMode;
	protected readonly PaddingMode Padding;
	
  public AesCipherBase(IAesKey key, Fenvivia.Common.Cryptography.CipherMode mode = Fenvivia.Common.Cryptography.CipherMode.CFB, PaddingMode padding = PaddingMode.PKCS7)
  {
    Key = key;
    BlockMode = mode;
    Padding = padding;
  }
  public abstract int Crypt(byte[] inputBuffer, int inputOffset, byte[] outputBuffer, int outputOffset, int inputCount, CryptoStreamMode mode);

  #region ISecAesCryptoServiceProvider Members

  public byte[] Iv
  {
    get
    {
      if (_iv == null)
        _iv = Fenvivia.Common.Cryptography.Random.GetBytes(16);

      return _iv;
    }
    set { _iv = value; }
  }
  #endregion

  #region ISecCryptoServiceProvider Members

  public override byte[] Encrypt(byte[] value, MacMode mode = MacMode.Default)
  {
    byte[] result;
    // Leaves room for up to 16 bytes past the input, one extra block of padding; Crypt reports how
    // many bytes it actually wrote.
    var cipher = new byte[value.Length + 16];

		var len = Crypt(value, 0, cipher, 0, value.Length, CryptoStreamMode.Encrypt);
    result = CommonUtils.CopyByteArrayTo(cipher, 0, len);

    if (mode != MacMode.None)
		{
      // The MAC covers the ciphertext, not the plaintext, and the output is laid out as MAC
      // followed by ciphertext.
      var mac = GetMac(result, mode);

      using (var ms = new MemoryStream())
      {
        ms.Write(mac, 0, mac.Length);
        ms.Write(result, 0, result.Length);
        result = ms.ToArray();
      }
    }

    return result;
  }

  public override byte[] Decrypt(byte[] value, MacMode mode = MacMode.Default)
	{
    if (mode != MacMode.None)
		{
      var macLen = GetMacBytesNumber(mode);
      // The prefix length comes from GetMacBytesNumber; with Md32 the first 4 bytes are taken as
      // the MAC and the rest as ciphertext.
      var mac = CommonUtils.CopyByteArrayTo(value, 0, macLen);
      value = CommonUtils.CopyByteArrayTo(value, macLen, value.Length - macLen);

      // The check runs before Crypt, so a mismatched MAC throws InvalidMacException without any
      // decryption taking place.
      if (!VerifyMac(mac, value, mode))
        throw new InvalidMacException();
    }

    var result = new byte[value.Length];
		var len = Crypt(value, 0, result, 0, value.Length, CryptoStreamMode.Decrypt);
    return CommonUtils.CopyByteArrayTo(result, 0, len);
  }

  #endregion

  #region ISecCryptoServiceProvider Members

  public override byte[] GetMac256(byte[] value)
	{
		// Keyed with Key.ForHashing rather than Key.ForEncryption; GetMac shortens this result for
		// the smaller MAC modes.
		return HashUtils.ComputeHash(HMAC.Sha256, value, Key.ForHashing);
	}

	#endregion
}
