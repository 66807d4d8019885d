namespace Fenvivia.Common.Cryptography
{
    /// <summary>
    /// Platform hash functions behind <see cref="HashUtils"/>.
    /// </summary>
    public abstract class AbstractHashUtils
    {
        public abstract byte[] ComputeHash(HMAC hmac, byte[] data, byte[] key);

        public abstract byte[] ComputeSHA512Hash(byte[] data);

        public abstract byte[] ComputeSHA256Hash(byte[] data);

        public abstract byte[] ComputeSHA1Hash(byte[] data);

        public abstract byte[] ComputeMD5Hash(byte[] data);

        public abstract byte[] ComputeFastNonCryptographicHash(byte[] data);

        public abstract bool ConstantTimeCompare(byte[] a, byte[] b);
    }
}
