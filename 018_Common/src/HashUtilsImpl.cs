using System;
using System.Runtime.CompilerServices;
using Rentevia.Core.Annotations;
using Fenvivia.Common.Cryptography;

internal sealed class HashUtilsImpl : AbstractHashUtils
{
    /// <summary>
    /// The seed is part of the output. If it or the 128-bit size changes, every stored fast hash
    /// stops matching.
    /// </summary>
    static readonly System.Data.HashFunction.MurmurHash.MurmurHash3Config murmurConfig = new System.Data.HashFunction.MurmurHash.MurmurHash3Config
    {
        HashSizeInBits = 128,
        Seed = 2068473189
    };

    /// <summary>
    /// The HMAC key is passed in. An unknown method value throws instead of falling back to some
    /// default algorithm.
    /// </summary>
    public static System.Security.Cryptography.HMAC CreateKeyedHmac(HMAC hmacMethod, byte[] seed)
    {
        switch (hmacMethod)
        {
            case HMAC.MD5:
                return new System.Security.Cryptography.HMACMD5(seed);
            case HMAC.SHA1:
                return new System.Security.Cryptography.HMACSHA1(seed);
            case HMAC.SHA256:
                return new System.Security.Cryptography.HMACSHA256(seed);
            case HMAC.SHA512:
                return new System.Security.Cryptography.HMACSHA512(seed);
            default: throw new System.Exception(StringDecoder.it(1884243651));
        }
    }

    /// <summary>
    /// With no key given, the framework picks a random key, so the output cannot be reproduced
    /// across instances.
    /// </summary>
    public static System.Security.Cryptography.HMAC CreateHmac(HMAC hmacMethod)
    {
        switch (hmacMethod)
        {
            case HMAC.MD5:  return new System.Security.Cryptography.HMACMD5();
            case HMAC.SHA1:  return new System.Security.Cryptography.HMACSHA1();
            case HMAC.SHA256: return new System.Security.Cryptography.HMACSHA256();
            case HMAC.SHA512: return new System.Security.Cryptography.HMACSHA512();
            default: throw new System.Exception(StringDecoder.it(1884243651));
        }
    }

    public override byte[] ComputeHash(HMAC hmacMethod, byte[] data, byte[] key)
    {
        using (var hmac = CreateKeyedHmac(hmacMethod, key))
        {
            return hmac.ComputeHash(data);
        }
    }

    public override byte[] ComputeSHA512Hash(byte[] data)
    {
        using (var sha512 = CreateSha512())
        {
            return sha512.ComputeHash(data);
        }
    }

    public override byte[] ComputeSHA256Hash(byte[] data)
    {
        using (var sha256 = CreateSha256())
        {
            return sha256.ComputeHash(data);
        }
    }

    public override byte[] ComputeSHA1Hash(byte[] data)
    {
        using (var sha1 = CreateSha1())
        { 
            return sha1.ComputeHash(data);
        }
    }

    public override byte[] ComputeMD5Hash(byte[] data)
    {
        using (var md5 = System.Security.Cryptography.MD5.Create())
        {
            return md5.ComputeHash(data);
        }
    }

    /// <summary>
    /// Not cryptographic. Use it only for change detection or bucketing, never for integrity
    /// against deliberate tampering.
    /// </summary>
    public override byte[] ComputeFastNonCryptographicHash(byte[] data)
    {
        var hashFunction = System.Data.HashFunction.MurmurHash.MurmurHash3Factory.Instance.Create(murmurConfig);
        var result = hashFunction.ComputeHash(data).Hash;
        return result;
    }

    /// <summary>
    /// to compare two arrays, use this method instead of the built-in memcmp method
    /// </summary>
    [MethodImpl(MethodImplOptions.NoOptimization)]
    public override bool ConstantTimeCompare(byte[] a, byte[] b)
    {
        var difference = 0;

        var isLengthEqual = a.Length == b.Length;

        // A length mismatch returns at once, so the timing shows whether the lengths differ but
        // not the contents.
        if (isLengthEqual == false)
        {
            return false;
        }

        for (uint index = 0; index < a.Length; index++)
        {
            // Every byte is visited and the differences are OR-ed together, so the running time
            // does not depend on where the first mismatch is.
            difference |= (byte) (a[index] ^ b[index]);
        }

        return (difference == 0);
    }

    public static System.Security.Cryptography.SHA512 CreateSha512()
    {
        System.Security.Cryptography.SHA512 sha512 = new System.Security.Cryptography.SHA512CryptoServiceProvider();
        return sha512;
    }

    public static System.Security.Cryptography.SHA256 CreateSha256()
    {
        System.Security.Cryptography.SHA256 sha256 = new System.Security.Cryptography.SHA256CryptoServiceProvider();
        return sha256;
    }

    public static System.Security.Cryptography.SHA1 CreateSha1()
    {
        System.Security.Cryptography.SHA1 sha1 = new System.Security.Cryptography.SHA1CryptoServiceProvider();
        return sha1;
    }
}
