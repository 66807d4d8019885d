using System;

namespace Fenvivia.Common.Cryptography
{
    /// <summary>
    /// The authenticated forms put a MAC in front of the cipher text and check it before decrypting.
    /// </summary>
    public interface ISecCryptoServiceProvider : IDisposable
    {
        byte[] Encrypt(byte[] data);

        byte[] EncryptAuthenticated(byte[] data);

        byte[] Decrypt(byte[] data);

        byte[] DecryptAuthenticated(byte[] data);

        byte[] GetMac(byte[] data);

        bool VerifyMac(byte[] mac, byte[] data);
    }

    public interface ISecAesCryptoServiceProvider : ISecCryptoServiceProvider
    {
        byte[] Iv { get; set; }

        int Crypt(byte[] input, int inputOffset, byte[] output, int outputOffset, int count, CryptoStreamMode mode);
    }

    public interface ISecRsaCryptoServiceProvider : ISecCryptoServiceProvider
    {
        /// <summary>
        /// Checks an RSA signature over the hash of data made with the given algorithm.
        /// </summary>
        bool Verify(byte[] data, HMAC hmac, byte[] signature);
    }
}
