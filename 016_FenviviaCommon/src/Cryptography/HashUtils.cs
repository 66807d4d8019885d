using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Fenvivia.Common.Cryptography
{
    /// <summary>
    /// Static facade that forwards to Implementation, which must be assigned at start.
    /// </summary>
    public static class HashUtils
    {
        public static AbstractHashUtils Implementation { get; set; }

        public static byte[] ComputeHash(HMAC hmac, byte[] data, byte[] key) => Implementation.ComputeHash(hmac, data, key);

        public static byte[] ComputeSHA512Hash(byte[] data) => Implementation.ComputeSHA512Hash(data);

        public static byte[] ComputeSHA256Hash(byte[] data) => Implementation.ComputeSHA256Hash(data);

        public static byte[] ComputeMD5Hash(byte[] data) => Implementation.ComputeMD5Hash(data);

        public static bool ConstantTimeCompare(byte[] a, byte[] b) => Implementation.ConstantTimeCompare(a, b);

        /// <summary>
        /// Output length in bytes of the given HMAC.
        /// </summary>
        public static int GetHmacLength(HMAC hmac)
        {
            switch (hmac)
            {
                case HMAC.MD5:
                    return 16;
                case HMAC.SHA1:
                    return 20;
                case HMAC.SHA256:
                    return 32;
                case HMAC.SHA512:
                    return 64;
                default:
                    throw new ArgumentException("Unknown HMAC");
            }
        }

        /// <summary>
        /// The IV of one block (or name) of a file: the first 16 bytes of an HMAC-SHA256 under key
        /// over the base IV followed by the 8 bytes of the counter, so each counter gets its own IV.
        /// </summary>
        public static byte[] SetIVec(byte[] iv, ulong counter, byte[] key)
        {
            var data = CommonUtils.Combine(iv, BitConverter.GetBytes(counter));
            return CommonUtils.CopyByteArrayTo(ComputeHash(HMAC.SHA256, data, key), 0, 16);
        }

        /// <summary>
        /// A short key for caches: the fast hash of the UTF-8 text, as hex.
        /// </summary>
        public static string ComputeCacheKey(string value)
        {
            var hash = Implementation.ComputeFastNonCryptographicHash(Encoding.UTF8.GetBytes(value ?? string.Empty));
            return string.Concat(hash.Select(b => b.ToString("x2")));
        }

        public static string ComputeCacheKey(IEnumerable<string> values) => ComputeCacheKey(string.Join("\n", values));
    }
}
