/*
 * Encrypts and decrypts byte arrays with a MAC size chosen by MacMode, which defaults to Mac256.
 * It also computes and verifies MACs on their own and reports how many MAC bytes each mode uses.
 */
using System;
using System.Security.Cryptography;

namespace Rentevia.Core.IEncryption
{
    public interface ISecCryptoServiceProvider : IDisposable
    {
        byte[] Encrypt(byte[] input, MacMode macMode = MacMode.Mac256);

        byte[] Decrypt(byte[] input, MacMode macMode = MacMode.Mac256);

        int GetMacBytesNumber(MacMode macMode);

        byte[] GetMac(byte[] input, MacMode macMode);

        bool VerifyMac(byte[] mac, byte[] data, MacMode macMode);
    }
}
