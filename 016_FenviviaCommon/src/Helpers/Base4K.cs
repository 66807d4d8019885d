/*
 * Converts bytes to and from UTF-8 text in which each character carries 12 bits of input. Encode
 * treats the input as a run of half-bytes, packs them three at a time into a value offset by
 * 24576, and writes it through ToUtf8; a leftover final byte or half-byte is written offset by
 * 16384 instead. Decode reverses this through DecodeWithOffset, which reads code points with
 * ReadCodePoint, rejects the input on any out-of-range value, and unpacks each pair of 12-bit
 * values into three bytes. IsBase4KEncoded reports whether that decoding succeeds.
 */
using System;
using System.IO;

namespace Fenvivia.Common.Helpers
{
    public static class Base4K
    {
        public static byte[] Encode(byte[] raw)
        {
            using (var stream = new MemoryStream())
            {
                // i counts half-bytes, of which the input holds 2 × Length, and each pass consumes
                // three starting at i; the bound leaves the last one or two half-bytes for the
                // tail below.
                for (var i = 0; i < raw.Length * 2 - 2; i += 3)
                {
                    // An even i starts on a byte boundary and takes the whole byte plus the high
                    // half of the next byte. An odd i takes the low half of raw[i/2], with the
                    // mask dropping the rest, plus all of the next byte. For raw {18, 52}: 18 << 4
                    // | 52 >> 4 = 291, so the code point is 24867.
                    var number = ((i & 1) == 0 ? (raw[i / 2] << 4 | (raw[i / 2 + 1] >> 4 & 15)) & 4095 : (raw[i / 2] << 8 | raw[i / 2 + 1] & 255) & 4095) + 24576;
                    var bytes = ToUtf8(number);
                    stream.Write(bytes, 0, bytes.Length);
                }

                // A remainder of 2 leaves one whole byte, written as 16384 plus 0..255; a
                // remainder of 1 leaves only a low half-byte. For {18, 52} four half-bytes leave
                // remainder 1, so 52 & 15 = 4 gives 16388. An empty input writes nothing.
                if (raw.Length * 2 % 3 == 2)
                {
                    var number = (raw[raw.Length - 1] & 255) + 16384;
                    var bytes = ToUtf8(number);
                    stream.Write(bytes, 0, bytes.Length);
                }
                else if (raw.Length * 2 % 3 == 1)
                {
                    var number = (raw[raw.Length - 1] & 15) + 16384;
                    var bytes = ToUtf8(number);
                    stream.Write(bytes, 0, bytes.Length);
                }
                return stream.ToArray();
            }
        }

        public static byte[] Decode(byte[] encoded)
        {
            // 1st try fast encoding
            var decoded = DecodeWithOffset(encoded, 24576);
            // 2nd try fallback encoding
            if (decoded == null)
            {
                // Values from 20480 to 24575 are accepted only on this second pass; null here
                // means neither offset matched every code point.
                decoded = DecodeWithOffset(encoded, 20480);
            }

            return decoded;
        }

        private static byte[] DecodeWithOffset(byte[] encoded, int offset)
        {
            using (var stream = new MemoryStream())
            {
                var numberList = new System.Collections.Generic.List<int>();

                for (var index = 0; index < encoded.Length;)
                {
                    int codeLength;
                    // The length comes from the lead byte: top bit clear means one byte, else bit
                    // 5 clear means two, else bit 4 clear means three, otherwise four.
                    if ((encoded[index] & 128) == 0)
                    {
                        codeLength = 1;
                    }
                    else if ((encoded[index] & 32) == 0)
                    {
                        codeLength = 2;
                    }
                    else if ((encoded[index] & 16) == 0)
                    {
                        codeLength = 3;
                    }
                    else
                    {
                        codeLength = 4;
                    }
                    var number = ReadCodePoint(encoded, index, codeLength);
                    index += codeLength;
                    // Every code point must lie in the 4096 values starting at offset, except that
                    // the very last one may be a tail value from 16384 to 16639. A single mismatch
                    // returns null so that Decode can try the other offset.
                    if ((number >= offset && number < offset + 4096) || (index >= encoded.Length && number >= 16384 && number < 16640))
                    {
                        numberList.Add(number);
                    }
                    else
                    {
                        return null;
                    }
                }

                var rawNumbers = numberList.ToArray();
                for (var index = 0; index < rawNumbers.Length; index++)
                {
                    if (rawNumbers[index] >= offset)
                    {
                        rawNumbers[index] -= offset;
                    }
                    else
                    {
                        // Only the tail falls below offset. An even index means every earlier
                        // group was paired, so the tail is one whole byte. An odd index means the
                        // previous group's low half-byte is still pending and is joined with the
                        // tail's half-byte: for {24867, 16388}, (291 << 4 | 4) cast to a byte is
                        // 52.
                        rawNumbers[index] -= 16384;
                        if ((index & 1) == 0)
                        {
                            stream.WriteByte((byte) rawNumbers[index]);
                        }
                        else
                        {
                            stream.WriteByte((byte) (rawNumbers[index - 1] << 4 | (rawNumbers[index] & (15 & 255))));
                        }
                        break;
                    }
                    // Two consecutive 12-bit groups make three bytes. The even group writes its
                    // top 8 bits; the odd group writes the even group's low half-byte joined with
                    // its own top half-byte, then its low 8 bits, and the byte casts drop the
                    // higher bits.
                    if ((index & 1) == 0)
                    {
                        stream.WriteByte((byte) (rawNumbers[index] >> 4));
                    }
                    else
                    {
                        stream.WriteByte((byte) (rawNumbers[index - 1] << 4 | ((rawNumbers[index] & (15 << 8)) >> 8)));
                        stream.WriteByte((byte) rawNumbers[index]);
                    }
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Writes code as standard UTF-8 of one to four bytes chosen by its range; every value
        /// Encode produces lies between 16384 and 28671, so each takes three bytes.
        /// </summary>
        public static byte[] ToUtf8(int code)
        {
            byte[] bytes;
            if (code > 65535)
            {
                bytes = new byte[4];
                bytes[0] = (byte) (240 | (code >> 18) & 7);
                bytes[1] = (byte) (128 | (code >> 12) & 63);
                bytes[2] = (byte) (128 | (code >> 6) & 63);
                bytes[3] = (byte) (128 | code & 63);
            }
            else if (code > 2047)
            {
                bytes = new byte[3];
                bytes[0] = (byte) (224 | (code >> 12) & 15);
                bytes[1] = (byte) (128 | (code >> 6) & 63);
                bytes[2] = (byte) (128 | code & 63);
            }
            else if (code > 127)
            {
                bytes = new byte[2];
                bytes[0] = (byte) (192 | (code >> 6) & 31);
                bytes[1] = (byte) (128 | code & 63);
            }
            else
            {
                bytes = new byte[1];
                bytes[0] = (byte) (0 | code & 127);
            }
            return bytes;
        }

        /// <summary>
        /// Reverses ToUtf8 for one sequence by masking off the lead byte's length bits and each
        /// continuation byte's top two bits, then joining the payload bits; a length outside 1 to 4
        /// yields 0.
        /// </summary>
        private static int ReadCodePoint(System.Collections.Generic.IList<byte> bytes, int index, int length)
        {
            var number = 0;
            switch (length)
            {
                case 1:
                    number |= bytes[index];
                    break;
                case 2:
                    number |= (bytes[index] & 31) << 6;
                    number |= bytes[index + 1] & 63;
                    break;
                case 3:
                    number |= (bytes[index] & 15) << 12;
                    number |= (bytes[index + 1] & 63) << 6;
                    number |= bytes[index + 2] & 63;
                    break;
                case 4:
                    number |= (bytes[index] & 7) << 18;
                    number |= (bytes[index + 1] & 63) << 12;
                    number |= (bytes[index + 2] & 63) << 6;
                    number |= bytes[index + 3] & 63;
                    break;
            }
            return number;
        }

        public static bool IsBase4KEncoded(byte[] encoded)
        {
            // Any exception from decoding, such as a last sequence whose length reaches past the
            // end of the array, counts as not encoded; an empty array decodes to an empty result
            // and so reports true.
            try
            {
                return Decode(encoded) != null;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
