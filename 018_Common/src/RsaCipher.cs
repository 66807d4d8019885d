using System;
using System.Collections.Concurrent;
using Fenvivia.Common.Cryptography;

internal sealed class RsaCipher : AbstractRSA
{
    /// <summary>
    /// One provider per key for the whole process. Keys need sensible equality, or duplicate
    /// providers pile up; the cached entries are never removed.
    /// </summary>
    static readonly ConcurrentDictionary<IRsaKey, System.Security.Cryptography.RSACryptoServiceProvider> sharedProviders = new ConcurrentDictionary<IRsaKey, System.Security.Cryptography.RSACryptoServiceProvider>();

    readonly System.Security.Cryptography.RSACryptoServiceProvider rsaProvider;

    public RsaCipher(System.Security.Cryptography.RSACryptoServiceProvider target)
    {
        rsaProvider = target;
    }

    public RsaCipher(IRsaKey key)
    {
        // GetOrAdd may run the factory more than once under a race, but only one provider is kept
        // for each key.
        rsaProvider = sharedProviders.GetOrAdd(key, target =>
        {
            var provider = new System.Security.Cryptography.RSACryptoServiceProvider();
            provider.ImportParameters(RsaParameterFactory.ToCommonParameters(target.ToRSAParameters()));
            return provider;
        });
    }

    public override byte[] Transform(byte[] value, CryptoStreamMode mode)
    {
        // true selects OAEP padding. Data encrypted here can be decrypted only with OAEP, and
        // anything that is not Decryption encrypts.
        return mode == CryptoStreamMode.Decryption ? rsaProvider.Decrypt(value, true) : rsaProvider.Encrypt(value, true);
    }

    /// <summary>
    /// The provider may be shared across RsaCipher instances through the cache, so disposing it
    /// here would break the other users.
    /// </summary>
    public override void Dispose()
    {
        //not needed, shared instance
    }

    public override int ActualKeySize
    {
        get
        {
            var keyLength = rsaProvider.KeySize;
            return keyLength;
        }
    }

    public override bool Verify(byte[] data, HMAC hmacMethod, byte[] signature)
    {
        string hashAlgorithm;

        switch (hmacMethod)
        {
            case HMAC.MD5:
                {
                    hashAlgorithm = StringDecoder.it(1884243702);
                    break;
                }
            case HMAC.SHA1:
                {
                    hashAlgorithm = StringDecoder.it(1884243680);
                    break;
                }
            case HMAC.SHA256:
                {
                    hashAlgorithm = StringDecoder.it(1884243691);
                    break;
                }
            case HMAC.SHA512:
                {
                    hashAlgorithm = StringDecoder.it(1884243480);
                    break;
                }
            default:
                {
                    throw new ArgumentException(StringDecoder.it(1884243461));
                }
        }

        // The same hmacMethod must be used as when signing; otherwise the check just returns
        // false.
        var result = rsaProvider.VerifyData(data, hashAlgorithm, signature);

        return result;
    }
}
