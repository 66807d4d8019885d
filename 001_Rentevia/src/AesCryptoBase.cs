/*
 * Provides the shared AES-style operations on top of a Crypt method that subclasses implement.
 * Encrypt and Decrypt size a scratch buffer, let Crypt fill it in write or read stream mode, and
 * keep only the byte count Crypt reports. The authenticated pair builds on these: it puts an
 * HMAC-SHA256 tag, keyed by Key.ForHashing, in front of the ciphertext and checks that tag before
 * decrypting.
 */
using System.IO;
using Fenvivia.Common.Cryptography;

internal abstract class AesCryptoBase : CryptoProviderBase, ISecAesCryptoServiceProvider
{
    private byte[] iv;
    protected readonly IAesKey Key;
    protected readonly CipherMode cipherMode;
    protected readonly PaddingMode paddingMode;

    public AesCryptoBase(IAesKey key, CipherMode mode = CipherMode.CBC, PaddingMode padding = PaddingMode.PKCS7)
    {
        this.Key = key;
        this.cipherMode = mode;
        this.paddingMode = padding;
    }

    public byte[] Iv
    {
        get
        {
            if (iv == null)
            {
                // Filled with 16 random bytes on the first read unless a value was assigned
                // earlier; later reads return that same array.
                iv = Random.GetBytes(16);
            }
            return iv;
        }

        set { iv = value; }
    }

    public override byte[] Encrypt(byte[] data)
    {
        // The extra 16 bytes leave room for one padding block, so 32 input bytes can come back as
        // 48.
        var buffer = new byte[data.Length + 16];
        var ptr = Crypt(data, 0, buffer, 0, data.Length, CryptoStreamMode.Write);
        return Fenvivia.Common.CommonUtils.CopyByteArrayTo(buffer, 0, ptr);
    }

    public override byte[] EncryptAuthenticated(byte[] data)
    {
        var cipher = Encrypt(data);
        var mac = GetMac(cipher);
        using (var result = new MemoryStream())
        {
            // The output is the 32-byte tag followed by the ciphertext, and DecryptAuthenticated
            // splits it at MacLength.
            result.Write(mac, 0, mac.Length);
            result.Write(cipher, 0, cipher.Length);
            return result.ToArray();
        }
    }

    public override byte[] Decrypt(byte[] data)
    {
        var buffer = new byte[data.Length];
        var ptr = Crypt(data, 0, buffer, 0, data.Length, CryptoStreamMode.Read);
        return Fenvivia.Common.CommonUtils.CopyByteArrayTo(buffer, 0, ptr);
    }

    public override byte[] DecryptAuthenticated(byte[] data)
    {
        var mac = Fenvivia.Common.CommonUtils.CopyByteArrayTo(data, 0, MacLength);
        var cipher = Fenvivia.Common.CommonUtils.CopyByteArrayTo(data, MacLength, data.Length - MacLength);
        // A tag mismatch throws before any ciphertext reaches Crypt.
        if (!VerifyMac(mac, cipher))
        {
            throw new InvalidMacException();
        }
        return Decrypt(cipher);
    }

    public override byte[] GetMac(byte[] data)
    {
        return HashUtils.ComputeHash(HMAC.SHA256, data, Key.ForHashing);
    }

    public abstract int Crypt(byte[] input, int inputOffset, byte[] output, int outputOffset, int length, CryptoStreamMode mode);
}
