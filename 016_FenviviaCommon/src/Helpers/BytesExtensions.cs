/*
 * Byte-array helpers built on UTF-8: turning Base4K output or plain bytes into strings, checking
 * for Base4K encoding, and copying the longest prefix made of whole, accepted UTF-8 sequences.
 * GetUtf8EncodedBytes drives that copy by trying sequence lengths 1 to 4 at each position with
 * ValidUTF8, which checks the lead byte's range and uses ValidUTF8Fix on each continuation byte.
 */
using System.Linq;

namespace Fenvivia.Common.Helpers
{
    public static class BytesExtensions
    {
        public static string ToBase4KString(this byte[] bytes)
        {
            var encodedBytes = Base4K.Encode(bytes);
            var encodedString = System.Text.Encoding.UTF8.GetString(encodedBytes, 0, encodedBytes.Length);
            return encodedString;
        }

        public static string GetString(this byte[] bytes)
        {
            var encodedString = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);
            return encodedString;
        }

        public static bool IsBase4KEncoded(this byte[] bytes)
        {
            var result = Base4K.IsBase4KEncoded(bytes);
            return result;
        }

        // https://stackoverflow.com/a/2556004
        // https://stackoverflow.com/a/24311807
        // https://msdn.microsoft.com/en-us/library/system.text.encoding.convert.aspx
        // https://stackoverflow.com/q/7784036
        public static byte[] GetUtf8EncodedBytes(this byte[] bytes)
        {
            var bytesLength = bytes.Length;

            var memoryStream = new Common.IO.MemoryStream(bytes.Length);

            var i = 0;
            while (i < bytesLength)
            {
                // Each length is tried only when that many bytes remain, so a character cut off at
                // the end stops the copy. For {0x41, 0xC3, 0xA9, 0xFF} the result is {0x41, 0xC3,
                // 0xA9}.
                if ((i + 1) <= bytesLength && ValidUTF8(bytes, i, 1))
                {
                    memoryStream.Write(bytes, i, 1);
                    i += 1;
                }
                else if ((i + 2) <= bytesLength && ValidUTF8(bytes, i, 2))
                {
                    memoryStream.Write(bytes, i, 2);
                    i += 2;
                }
                else if ((i + 3) <= bytesLength && ValidUTF8(bytes, i, 3))
                {
                    memoryStream.Write(bytes, i, 3);
                    i += 3;
                }
                else if ((i + 4) <= bytesLength && ValidUTF8(bytes, i, 4))
                {
                    memoryStream.Write(bytes, i, 4);
                    i += 4;
                }
                else
                {
                    // Copying stops at the first position no length accepts, and any bytes after
                    // it are dropped rather than skipped over.
                    return memoryStream.ToArray();
                }
            }

            return memoryStream.ToArray();
        }

        private static bool ValidUTF8(byte[] bytes, int index, int count)
        {
            switch (count)
            {
                case 1:
                    // The accepted lead ranges, 0x00–0x7F, 0xC2–0xDF, 0xE0–0xEF and 0xF0–0xFF, do
                    // not overlap, so at most one length matches a position.
                    return bytes[index] >= 0x00 && bytes[index] <= 0x7F;
                case 2:
                    return bytes[index] >= 0xC2 && bytes[index] <= 0xDF && ValidUTF8Fix(bytes, index + 1);
                case 3:
                    return bytes[index] >= 0xE0 && bytes[index] <= 0xEF && ValidUTF8Fix(bytes, index + 1) && ValidUTF8Fix(bytes, index + 2);
                case 4:
                    return bytes[index] >= 0xF0 && bytes[index] <= 0xFF && ValidUTF8Fix(bytes, index + 1) && ValidUTF8Fix(bytes, index + 2) && ValidUTF8Fix(bytes, index + 3);
            }
            return false;
        }
        private static bool ValidUTF8Fix(byte[] bytes, int index)
        {
            // Continuation bytes must have the 10xxxxxx pattern.
            return bytes[index] >= 0x80 && bytes[index] <= 0xBF;
        }
    }
}
