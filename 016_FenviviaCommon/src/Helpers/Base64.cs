/*
 * Converts between bytes and URL-safe Base64, where '+' and '/' become '-' and '_' and the '='
 * padding is dropped; decoding reverses each step before calling the standard decoder.
 */
using System;

namespace Fenvivia.Common.Helpers
{
    // https://tools.ietf.org/html/rfc4648#section-5
    // https://stackoverflow.com/a/26354677
    public static class Base64
    {
        public static string ToBase64UrlString(byte[] bytes)
        {
            var base64 = Convert.ToBase64String(bytes);

            var base64Url = base64
                .Replace('+', '-')
                .Replace('/', '_')
                .TrimEnd('=');

            return base64Url;
        }

        public static byte[] FromBase64UrlString(string base64UrlString)
        {
            var base64 = base64UrlString
                .Replace('-', '+')
                .Replace('_', '/');

            // Pads back to a multiple of four, so "AA" becomes "AA==".
            while (base64.Length % 4 > 0)
            {
                base64 += '=';
            }

            var bytes = Convert.FromBase64String(base64);

            return bytes;
        }
    }
}
