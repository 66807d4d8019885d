using System.Security.Cryptography;
using System.Text;
using Fenvivia.Common.Cryptography;

namespace Fenvivia.Common.Http
{
    /// <summary>
    /// Digest hash implementation using MD5; output is lowercase hexadecimal, 32 characters for the
    /// 16 byte digest.
    /// </summary>
    public class Md5HashAlgorithm : IDigestHashAlgorithm
    {
        private readonly bool _session;

        public Md5HashAlgorithm(bool session)
        {
            _session = session;
        }

        /// <summary>
        /// Reports the flag passed to the constructor; this class does not change its own hashing
        /// based on it.
        /// </summary>
        public bool IsSession
        {
            get { return _session; }
        }

        public string ComputeHash(string input)
        {
            var hash = HashUtils.ComputeMD5Hash(getBytesFromAscii(input));

            var stringBuilder = new StringBuilder();
            // Create a new Stringbuilder to collect the bytes
            // and create a string.

            // Loop through each byte of the hashed data 
            // and format each one as a hexadecimal string.
            foreach (var t in hash)
            {
                stringBuilder.Append(t.ToString("x2"));
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Maps each char to one byte, so the array length equals the string length.
        /// </summary>
        private byte[] getBytesFromAscii(string s)
        {
            var byteString = new byte[s.Length];

            for (var i = 0; i < s.Length; i++)
            {
                var c = s[i];
                // any unicode shall be converted to char - there could be collisions but this should be very unlikely
                if (c <= 127)
                {
                    // Chars up to 127 map to the same byte value.
                    byteString[i] = (byte) c;
                }
                else
                {
                    // char - 63 holds the ascii encoding, see https://msdn.microsoft.com/library/47zceaw7(v=vs.100).aspx
                    byteString[i] = 63;
                }
            }
            // Every non-ASCII char becomes '?', so inputs differing only in such chars hash
            // identically.
            return byteString;
        }
    }
}
