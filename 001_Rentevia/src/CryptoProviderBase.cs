/*
 * Abstract root for the crypto providers that adds MAC checking on top of the abstract operations.
 */
using System;
using System.Security;
using Fenvivia.Common;
using Fenvivia.Common.Cryptography;

internal abstract class CryptoProviderBase : ISecCryptoServiceProvider, IDisposable
{
    public abstract byte[] Encrypt(byte[] data);
    public abstract byte[] EncryptAuthenticated(byte[] data);
    public abstract byte[] Decrypt(byte[] data);
    public abstract byte[] DecryptAuthenticated(byte[] data);
    public abstract byte[] GetMac(byte[] data);
    public abstract void Dispose();

    protected static int MacLength = 32;
    /// <summary>
    /// Recomputes the MAC of second with GetMac and compares it to first in constant time.
    /// </summary>
    public bool VerifyMac(byte[] first, byte[] second)
    {
        byte[] mac = GetMac(second);
        return HashUtils.ConstantTimeCompare(first, mac);
    }
}
