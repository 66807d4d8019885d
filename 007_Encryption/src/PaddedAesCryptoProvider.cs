/*
 * Encrypt passes the message through Crypt in write mode into a memory stream, appending
 * PKCS7-style padding when that mode is set. Decrypt reads the bytes back through Crypt and strips
 * a trailing padding run. Crypt itself only positions the stream and copies bytes in or out.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Rentevia.Common;
using Rentevia.Common.Encrypting;
using Rentevia.Core.IEncryption;
using Rentevia.Encryption;

internal sealed class PaddedAesCryptoProvider : SecCryptoServiceProvider, ISecAesCryptoServiceProvider, ISecCryptoServiceProvider, IDisposable
{
    private PaddingMode mPaddingMode;
    private byte[] mIv;

    public PaddedAesCryptoProvider(PaddingMode paddingMode = PaddingMode.PKCS7)
    {
        mPaddingMode = paddingMode;
    }

    public byte[] Iv
    {
        get
        {
            return mIv;
        }
        set
        {
            mIv = value;
        }
    }

    public override byte[] Encrypt(byte[] message, MacMode macMode = MacMode.Aes256)
    {
        using (var stream = new MemoryStream())
        {
            // In PKCS7 mode the returned array is the message length rounded up to the next
            // multiple of 16, and at least one padding byte is always added.
            Crypt(stream, 0, message, 0, message.Length, CryptoStreamMode.Write);
            return stream.ToArray();
        }
    }

    public override byte[] Decrypt(byte[] encryptedMessage, MacMode macMode = MacMode.Aes256)
    {
        using (var stream = new MemoryStream(encryptedMessage))
        {
            // The output buffer is sized to the whole input, since the read can return at most
            // that many bytes.
            var message = new byte[encryptedMessage.Length];
            var count = Crypt(stream, 0, message, 0, message.Length, CryptoStreamMode.Read);
            if (mPaddingMode == PaddingMode.PKCS7 && count > 0)
            {
                // The last byte gives the padding length, which is removed only if it is 1 to 16
                // and no larger than the bytes read. Example: 20 bytes ending in 0x0C trim to 8.
                int countPadding = message[count - 1];
                if (countPadding >= 1 && countPadding <= 16 && countPadding <= count)
                    count -= countPadding;
            }

            var r = CommonUtils.CopyByteArrayTo(message, 0, count);
            return r;
        }
    }

    public int Crypt(Stream stream, long lPosition, byte[] buffer, int iOffset, int iCount, CryptoStreamMode mode)
    {
        // A non-seekable stream is used from its current position, so lPosition has no effect on
        // it.
        if (stream.CanSeek)
        {
            stream.Seek(lPosition, SeekOrigin.Begin);
        }

        if (mode == CryptoStreamMode.Write)
        {
            // Write message
            stream.Write(buffer, iOffset, iCount);

            // Write padding
            if (mPaddingMode == PaddingMode.PKCS7)
            {
                // A 16-byte message gets 16 bytes of value 16, and a 20-byte message gets 12 bytes
                // of value 12.
                uint countPadding = 16 - ((uint)iCount % 16);
                var padding = new byte[countPadding];
                for (int i = 0; i < countPadding; i++)
                    padding[i] = (byte)countPadding;

                stream.Write(padding, 0, padding.Length);
            }

            stream.Flush();
            // Write mode always returns 0, and only read mode returns a byte count.
            return 0;
        }

        // A single Read call is made, and it may return fewer than iCount bytes.
        var result = stream.Read(buffer, iOffset, iCount);
        return result;
    }

    public override byte[] GetMac256(byte[] message)
    {
        return HashUtils.ComputeSHA256Hash(message);
    }

    public override void Dispose()
    {
        // nothing to do here
    }
}
