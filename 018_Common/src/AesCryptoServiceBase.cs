/*
 * Adds AES encryption and an HMAC-SHA256 tag on top of a Crypt routine that subclasses supply.
 * Encrypt and Decrypt size a buffer, let Crypt fill it and trim it to the byte count Crypt
 * returns. The authenticated variants wrap them with GetMac and the base VerifyMac. Key, mode and
 * padding are fixed at construction.
 */
using System.IO;
using Fenvivia.Common;
using Fenvivia.Common.Cryptography;

internal abstract class AesCryptoServiceBase : CryptoServiceBase, ISecAesCryptoServiceProvider
{
    private byte[] _iv;

    protected readonly IAesKey key;
    protected readonly CipherMode cipherMode;
    protected readonly PaddingMode paddingMode;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="key">The AES key.</param>
    /// <param name="mode">The cipher mode. Default value is CBC.</param>
    /// <param name="padding">The padding mode for this instance. Default value is PKCS7.</param>
    public AesCryptoServiceBase(IAesKey key, CipherMode mode = CipherMode.CBC, PaddingMode padding = PaddingMode.PKCS7)
    {
        this.key = key;
        cipherMode = mode;
        paddingMode = padding;
    }

    public byte[] Iv
    {
        get
        {
            // The first read creates 16 random bytes, one AES block. Later reads return that same
            // array until Iv is assigned.
            if (_iv == null)
            {
                _iv = Random.GetBytes(16);
            }

            return _iv;
        }
        set
        {
            _iv = value;
        }
    }

    public override byte[] Encrypt(byte[] data)
    {
        // Sixteen spare bytes hold padding of up to one block; with PKCS7 a 20-byte input yields
        // 32 bytes.
        var encrypted = new byte[data.Length + 16];
        var ret = Crypt(data, 0, encrypted, 0, data.Length, CryptoStreamMode.Encrypt);

        var result = CommonUtils.CopyByteArrayTo(encrypted, 0, ret);

        return result;
    }

    public override byte[] EncryptAuthenticated(byte[] data)
    {
        var encrypted = Encrypt(data);
        var mac = GetMac(encrypted);

        using (var buffer = new MemoryStream())
        {
            // The layout is the 32-byte MAC, then the ciphertext, which DecryptAuthenticated
            // splits at MacLength.
            buffer.Write(mac, 0, mac.Length);
            buffer.Write(encrypted, 0, encrypted.Length);

            return buffer.ToArray();
        }
    }

    public override byte[] Decrypt(byte[] data)
    {
        var decrypted = new byte[data.Length];
        var ret = Crypt(data, 0, decrypted, 0, data.Length, CryptoStreamMode.Decrypt);

        var result = CommonUtils.CopyByteArrayTo(decrypted, 0, ret);

        return result;
    }

    public override byte[] DecryptAuthenticated(byte[] data)
    {
        var actualMacBytes = CommonUtils.CopyByteArrayTo(data, 0, MacLength);
        var restData = CommonUtils.CopyByteArrayTo(data, MacLength, data.Length - MacLength);

        // The tag is checked before decryption, so altered input throws InvalidMacException
        // without reaching Crypt. In an 80-byte input, bytes 0 to 31 are the tag and the other 48
        // are ciphertext.
        if (!VerifyMac(actualMacBytes, restData))
        {
            throw new InvalidMacException();
        }

        var result = Decrypt(restData);

        return result;
    }

    public override byte[] GetMac(byte[] data)
    {
        // The key is key.ForHashing, and the HMAC-SHA256 output is the 32 bytes that MacLength
        // expects.
        var result = HashUtils.ComputeHash(HMAC.SHA256, data, key.ForHashing);

        return result;
    }

    public abstract int Crypt(byte[] input, int inputOffset, byte[] output, int outputOffset, int count, CryptoStreamMode mode);

}
