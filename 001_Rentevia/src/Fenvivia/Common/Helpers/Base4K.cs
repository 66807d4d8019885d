/*
 * Packs bytes into UTF-8 encoded code points and back: Encode cuts the input into 12-bit groups
 * offset by 0x6000, plus an optional 0x4000-based code for leftover bits, written by ToUtf8.
 * Decode parses the UTF-8 with _decode, checks every code against the expected range, first with
 * base 0x6000 and then 0x5000, and reassembles the bytes; IsBase4KEncoded reports whether that
 * succeeds.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Fenvivia.Common.Helpers
{
    public static class Base4K
    {
        public static byte[] Encode(byte[] raw)
        {
            using (var ms = new MemoryStream())
            {
                // i counts half-bytes and steps by three, so each pass takes 12 bits: at an even i
                // the whole byte i/2 plus the next byte's high nibble, at an odd i the low nibble
                // of byte i/2 plus the whole next byte. For {0xAB, 0xCD} the only pass gives
                // 0xABC, written as 0x6ABC.
                for (int i = 0; i < raw.Length * 2 - 2; i += 3)
                {
                    int index;
                    if (i % 2 == 0)
                        index = ((raw[i / 2] << 4) + ((raw[i / 2 + 1] & 0xF0) >> 4)) & 0xFFF;
                    else
                        index = ((raw[i / 2] << 8) + (raw[i / 2 + 1] & 0xFF)) & 0xFFF;
                    index += 0x6000;
                    var result = ToUtf8(index);
                    ms.Write(result, 0, result.Length);
                }
                // Two leftover half-bytes mean the last byte is whole and goes out as 0x4000 plus
                // its value; one means only its low nibble does, so {0xAB, 0xCD} ends with 0x400D.
                // An empty array encodes to nothing.
                if ((raw.Length * 2) % 3 == 2)
                {
                    int index = raw[raw.Length - 1] + 0x4000;
                    var result = ToUtf8(index);
                    ms.Write(result, 0, result.Length);
                }
                else if ((raw.Length * 2) % 3 == 1)
                {
                    int index = (raw[raw.Length - 1] & 0x0F) + 0x4000;
                    var result = ToUtf8(index);
                    ms.Write(result, 0, result.Length);
                }
                return ms.ToArray();
            }

        }

        public static byte[] Decode(byte[] encoded)
        {
            // A null result means a code fell outside the 0x6000 window, so the bytes are retried
            // with base 0x5000.
            var result = _decode8xx0(encoded, 0x6000);
            if (result == null)
                result = _decode8xx0(encoded, 0x5000);
            return result;
        }

        private static byte[] _decode8xx0(byte[] encoded, int sixthousand)
        {
            List<int> codes = new List<int>();
            using (var ms = new MemoryStream())
            {
                for (int i = 0; i < encoded.Length;)
                {
                    int len;
                    // The lead byte's high bits give a length of one to four bytes; a sequence cut
                    // short at the end makes _decode read past the array and throw.
                    if ((encoded[i] & 0x80) == 0)
                        len = 1;
                    else if ((encoded[i] & 0x20) == 0)
                        len = 2;
                    else if ((encoded[i] & 0x10) == 0)
                        len = 3;
                    else
                        len = 4;
                    var code = _decode(encoded, i, len);
                    i += len;
                    // Each code must lie in the 12-bit window above the base, except that the
                    // final code may instead lie in 0x4000 to 0x40FF; anything else rejects the
                    // whole input with null.
                    if (!((sixthousand <= code && code < sixthousand + 0x1000) || (i >= encoded.Length && 0x4000 <= code && code < 0x4100)))
                        return null;
                    codes.Add(code);
                }
                var codesArray = codes.ToArray();
                for (int i = 0; i < codesArray.Length; i++)
                {
                    if (codesArray[i] >= sixthousand)
                    {
                        codesArray[i] -= sixthousand;
                    }
                    else
                    {
                        codesArray[i] -= 0x4000;
                        // The tail code ends the output: at an even position it is a whole byte,
                        // at an odd one it supplies the low nibble after the previous group's low
                        // nibble, so 0xABC then 0xD yields 0xCD.
                        if (i % 2 == 0)
                            ms.WriteByte((byte)codesArray[i]);
                        else
                            ms.WriteByte((byte)(((codesArray[i - 1] << 4) | (codesArray[i] & 0x0F)) & 0xFF));
                        break;
                    }
                    // An even group emits its top eight bits, 0xABC giving 0xAB, and leaves its
                    // low nibble to be joined with the next group's top nibble, which also emits
                    // its own low byte.
                    if (i % 2 == 0)
                        ms.WriteByte((byte)(codesArray[i] >> 4));
                    else
                    {
                        ms.WriteByte((byte)((((codesArray[i - 1] << 4) | ((codesArray[i] & 0xF00) >> 8)) & 0xFF)));
                        ms.WriteByte((byte)(codesArray[i] & 0xFF));
                    }
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Encodes a code point as UTF-8 in one to four bytes; 0x6ABC becomes E6 AA BC.
        /// </summary>
        public static byte[] ToUtf8(int code)
        {
            byte[] encoded;
            if (code > 0xFFFF)
            {
                encoded = new byte[4];
                encoded[0] = (byte)(0xF0 | ((code >> 18) & 0x07));
                encoded[1] = (byte)(0x80 | ((code >> 12) & 0x3F));
                encoded[2] = (byte)(0x80 | ((code >> 6) & 0x3F));
                encoded[3] = (byte)(0x80 | (code & 0x3F));
            }
            else if (code > 0x07FF)
            {
                encoded = new byte[3];
                encoded[0] = (byte)(0xE0 | ((code >> 12) & 0x0F));
                encoded[1] = (byte)(0x80 | ((code >> 6) & 0x3F));
                encoded[2] = (byte)(0x80 | (code & 0x3F));
            }
            else if (code > 0x007F)
            {
                encoded = new byte[2];
                encoded[0] = (byte)(0xC0 | ((code >> 6) & 0x1F));
                encoded[1] = (byte)(0x80 | (code & 0x3F));
            }
            else
            {
                encoded = new byte[1];
                encoded[0] = (byte)(0x00 | (code & 0x7F));
            }
            return encoded;
        }

        /// <summary>
        /// Reverses ToUtf8 by masking off the length bits and joining six-bit continuation
        /// payloads; any other length returns 0.
        /// </summary>
        private static int _decode(IList<byte> encoded, int offset, int len)
        {
            int code = 0x0000;
            switch (len)
            {
                case 1:
                    code |= encoded[offset];
                    break;
                case 2:
                    code |= (encoded[offset] & 0x1F) << 6;
                    code |= encoded[offset + 1] & 0x3F;
                    break;
                case 3:
                    code |= (encoded[offset] & 0x0F) << 12;
                    code |= (encoded[offset + 1] & 0x3F) << 6;
                    code |= encoded[offset + 2] & 0x3F;
                    break;
                case 4:
                    code |= (encoded[offset] & 0x07) << 18;
                    code |= (encoded[offset + 1] & 0x3F) << 12;
                    code |= (encoded[offset + 2] & 0x3F) << 6;
                    code |= encoded[offset + 3] & 0x3F;
                    break;
                default:
                    break;
            }
            return code;
        }

        /// <summary>
        /// Any exception from Decode counts as not encoded; an empty array decodes to an empty,
        /// non-null result and so passes.
        /// </summary>
        public static bool IsBase4KEncoded(byte[] encoded)
        {
            try
            {
                var decoded = Decode(encoded);
                return decoded != null;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
