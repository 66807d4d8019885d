/*
 * Converts between text and Base4K strings: text is UTF-8 encoded before Base4K encoding. Base4K
 * strings are themselves read as UTF-8 bytes before decoding or checking. GetString turns decoded
 * bytes back into text, so AsUnicodeString reverses AsBase4KString.
 */
using System.Text;

namespace Fenvivia.Common.Helpers
{
    public static class StringExtensions
    {
        public static byte[] GetBytes(this string str)
        {
            // Encoding.GetBytes throws ArgumentNullException for a null string, and every method
            // here passes through it.
            var bytes = Encoding.UTF8.GetBytes(str);
            return bytes;
        }

        public static string AsBase4KString(this string standardString)
        {
            var encodedString = standardString.GetBytes().ToBase4KString();
            return encodedString;
        }

        public static string AsUnicodeString(this string base4KString)
        {
            var decodedString = base4KString.FromBase4KString().GetString();
            return decodedString;
        }

        public static byte[] FromBase4KString(this string encoded)
        {
            var encodedBytes = Encoding.UTF8.GetBytes(encoded);
            var enhancedBytes = Base4K.Decode(encodedBytes);
            return enhancedBytes;
        }

        public static bool IsBase4KString(this string encoded)
        {
            var encodedStringBytes = Encoding.UTF8.GetBytes(encoded);
            var result = encodedStringBytes.IsBase4KEncoded();
            return result;
        }
    }
}
