using System;
using System.Linq;
using System.Text;
using Fenvivia.Common.IO;

namespace Fenvivia.Common.Helpers
{
    public static class BytesExtensions
    {
        /// <summary>
        /// Returns a new Base4K encoded string.
        /// </summary>
        /// <param name="bytes">Byte array to encode.</param>
        /// <returns>Base4K encoded string</returns>
        public static string ToBase4KString(this byte[] bytes)
        {
            var encodedBytes = Base4K.Encode(bytes);

            return Encoding.UTF8.GetString(encodedBytes, 0, encodedBytes.Length);
        }

        /// <summary>
        /// Converts a byte array to a string.
        /// </summary>
        /// <param name="bytes">Byte array to convert.</param>
        /// <returns>A string.</returns>
        public static string GetString(this byte[] bytes)
        {
            return Encoding.UTF8.GetString(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Returns if this byte array is Base4K encoded.
        /// </summary>
        /// <param name="bytes">Byte array to check.</param>
        /// <returns>Base4K encoded string</returns>
        public static bool IsBase4KEncoded(this byte[] bytes)
        {
            return Base4K.IsBase4KEncoded(bytes);
        }

        /// <summary>
        /// Removes UTF8 redundance form this buffer.
        /// </summary>
        /// <param name="bytes">The buffer to cleanup.</param>
        public static byte[] GetUtf8EncodedBytes(this byte[] bytes)
        {
            // Keeps the longest prefix made of well-formed 1 to 4 byte sequences and stops at the
            // first invalid one. An empty input gives an empty array.
            int inputLen = bytes.Length;

            var memStream = new MemoryStream(bytes.Length);

            int i = 0;
            while (i < inputLen)
            {
                // Single octet, U+000000 to U+00007F
                if (i + 1 <= inputLen && IsValidUtf8Bytes(bytes, i, 1))
                {
                    memStream.Write(bytes, i, 1);
                    i++;
                }

                // Two octets, U+000080 to U+0007FF
                else if (i + 2 <= inputLen && IsValidUtf8Bytes(bytes, i, 2))
                {
                    memStream.Write(bytes, i, 2);
                    i += 2;
                }

                // Three octets, U+000800 to U+00FFFF
                else if (i + 3 <= inputLen && IsValidUtf8Bytes(bytes, i, 3))
                {
                    memStream.Write(bytes, i, 3);
                    i += 3;
                }

                // Four octets, U+010000 to U+10FFFF
                else if (i + 4 <= inputLen && IsValidUtf8Bytes(bytes, i, 4))
                {
                    memStream.Write(bytes, i, 4);
                    i += 4;
                }
                else
                {
                    // The rest of the buffer is no valid UTF8
                    break;
                }
            }

            return memStream.ToArray();
        }

        private static bool IsValidUtf8Bytes(byte[] bytes, int startPos, int count)
        {
            switch (count)
            {
                case 1:
                    // First octet MUST NOT have TopBitSet at pos 8

                    return bytes[startPos] >= 0 && bytes[startPos] <= 127;

                case 2:
                    // First octet MUST have TopBitSet and MUST NOT have SecondBitSet at position 7
                    // At least one more octet with TopBitSet at pos 8 and MUST NOT have SecondBitSet at position 7

                    bool twoBytesDecision = (bytes[startPos] >= 194)
                        && (bytes[startPos] <= 223)
                        && IsValid2To8(bytes, (startPos + 1));

                    return twoBytesDecision;

                case 3:
                    // Only the lead byte range and the continuation pattern are checked here.
                    // Overlong and surrogate forms are not excluded.
                    bool threeBytesDecision = (bytes[startPos] >= 224)
                        && (bytes[startPos] <= 239)
                        && IsValid2To8(bytes, (startPos + 1))
                        && IsValid2To8(bytes, (startPos + 2));

                    return threeBytesDecision;

                case 4:
                    // Lead bytes up to 255 are accepted, even though bytes above 244 would encode
                    // values beyond U+10FFFF.
                    bool fourBytesDecision = (bytes[startPos] >= 240)
                        && (bytes[startPos] <= 255)
                        && IsValid2To8(bytes, (startPos + 1))
                        && IsValid2To8(bytes, (startPos + 2))
                        && IsValid2To8(bytes, (startPos + 3));

                    return fourBytesDecision;
            }

            return false;
        }

        private static bool IsValid2To8(byte[] bytes, int pos)
        {
            //Check byte pattern: 10xxxxxx
            return bytes[pos] >= 128 && bytes[pos] <= 191;
        }
    }
}
