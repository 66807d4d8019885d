/*
 * Wraps an RSACryptoServiceProvider to encrypt, decrypt and verify signatures. Providers built
 * from an IRsaKey are cached statically per key, so every cipher made from the same key shares one
 * provider.
 */
using System;
using System.Collections.Concurrent;
using System.Security.Cryptography;
using Fenvivia.Common.Cryptography;
using CryptoStreamMode = Fenvivia.Common.Cryptography.CryptoStreamMode;
using HMAC = Fenvivia.Common.Cryptography.HMAC;

internal sealed partial class RsaCipher : AbstractDecryptor
{
    private static readonly ConcurrentDictionary<IRsaKey, RSACryptoServiceProvider> s_rsaProviderCache = new ConcurrentDictionary<IRsaKey, RSACryptoServiceProvider>();
    private readonly RSACryptoServiceProvider _rsa;

    public RsaCipher(RSACryptoServiceProvider rsa)
    {
        this._rsa = rsa;
    }

    public RsaCipher(IRsaKey rsaKey)
    {
        // Under contention GetOrAdd may run CreateProvider more than once, but only one result is
        // kept for the key.
        this._rsa = s_rsaProviderCache.GetOrAdd(rsaKey, _ => CreateProvider(rsaKey));
    }

    public override byte[] Transform(byte[] data, CryptoStreamMode mode)
    {
        // Read mode decrypts and any other mode encrypts, both with OAEP padding selected by the
        // true argument.
        if (mode == CryptoStreamMode.Read)
        {
            return _rsa.Decrypt(data, true);
        }
        else
        {
            return _rsa.Encrypt(data, true);
        }
    }

    /// <summary>
    /// Nothing is disposed, because the provider may be shared through the cache or belong to the
    /// caller who passed it in.
    /// </summary>
    public override void Dispose()
    {
    }

    public override int ActualKeySize
    {
        get
        {
            return _rsa.KeySize;
        }
    }

    public override bool Verify(byte[] data, HMAC hmac, byte[] checkSum)
    {
        string hashName;
        switch (hmac)
        {
            case HMAC.MD5:
                hashName = "MD5";
                break;
            case HMAC.SHA1:
                hashName = "SHA1";
                break;
            case HMAC.SHA256:
                hashName = "SHA256";
                break;
            case HMAC.SHA512:
                hashName = "SHA512";
                break;
            default:
                throw new ArgumentException("Unknown hash algorithm!");
        }

        // The enum value only selects the hash name, and checkSum is checked as an RSA signature
        // over data.
        return _rsa.VerifyData(data, hashName, checkSum);
    }
}
