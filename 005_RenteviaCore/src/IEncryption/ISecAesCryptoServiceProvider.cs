/*
 * AES provider with a settable Iv. Crypt processes bufferLength bytes from bufferOffset against
 * the stream at the given file offset, with CryptoStreamMode choosing the direction, and returns
 * an int count.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Rentevia.Core.IEncryption
{
    public interface ISecAesCryptoServiceProvider : IDisposable, ISecCryptoServiceProvider
    {
        byte[] Iv { get; set; }

        int Crypt(Stream stream, long fileOffset, byte[] buffer, int bufferOffset, int bufferLength, CryptoStreamMode streamMode);
    }
}
