using System;
using System.Linq;

namespace Fenvivia.Common.Helpers
{
    public static class Base64
    {
        /// <summary>
        /// Converts a value to Base64url string representation.
        /// </summary>
        /// <param name="bytes">Byte array to convert.</param>
        /// <returns>Base64u string representation</returns>
        public static string ToBase64UrlString(byte[] bytes)
        {
            // Standard Base64 with '+' and '/' mapped to '-' and '_' and trailing '=' padding
            // dropped. For example, 1 byte gives 4 chars "xx==" which becomes 2 chars.
            return Convert.ToBase64String(bytes)
                .Replace('+', '-')
                .Replace('/', '_')
                .TrimEnd('=');
        }
        
        /// <summary>
        /// Converts a value from Base64url string representation.
        /// </summary>
        /// <param name="base64UrlString">Base64u string representation to convert.</param>
        /// <returns>Byte array representation</returns>
        public static byte[] FromBase64UrlString(string base64UrlString)
        {
            string encodedStr = base64UrlString.Replace('-', '+')
                                               .Replace('_', '/');

            // Padding is restored up to a multiple of 4. A length of 1 mod 4 still fails in
            // Convert.FromBase64String.
            while (encodedStr.Length % 4 > 0)
                encodedStr += '=';

            return Convert.FromBase64String(encodedStr);
        }
    }
}
