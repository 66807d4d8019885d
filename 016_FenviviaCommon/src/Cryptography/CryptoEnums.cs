namespace Fenvivia.Common.Cryptography
{
    /// <summary>
    /// The values are those of System.Security.Cryptography.CipherMode, which the providers cast to.
    /// </summary>
    public enum CipherMode
    {
        CBC = 1,
        CFB = 4
    }

    /// <summary>
    /// The values are those of System.Security.Cryptography.PaddingMode, which the providers cast to.
    /// </summary>
    public enum PaddingMode
    {
        None = 1,
        PKCS7 = 2,
        Zeros = 3
    }

    public enum CryptoStreamMode
    {
        Read,
        Write
    }

    public enum HMAC
    {
        MD5,
        SHA1,
        SHA256,
        SHA512
    }
}
