/*
 * Reads and writes a fixed 48-byte block at the start of a stream: a 4-byte id, three unsigned
 * 32-bit lengths (header core, header padding, cipher padding) and a 32-byte MAC. The stream
 * constructor reads the block through ReadRawBytes, rejects ids other than the two constants, and
 * splits out the fields. Write rebuilds the same layout through GetBytes and puts it at offset 0.
 * BitConverter is used both ways, so the integers are in the machine's byte order.
 */
using System;
using System.Text;
using Rentevia.Core;
using Fenvivia.Common;
using Fenvivia.Common.Assertions;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Serialization;

namespace Rentevia.Encryption.Headers
{
    public class RawHeader : IRawHeader, ICopyable
    {
        /// <summary>
        /// Both ids encode to four UTF-8 bytes, so the lengths start at offset 4. GetBytes writes
        /// Id as given, and a longer id would shift every later field.
        /// </summary>
        public const string Id01 = "bc01";
        public const string Id02 = "bc02";

        private string _id;
        private uint _cipherPaddingLength;
        private uint _headerCoreLength;
        private uint _headerPaddingLength;
        private byte[] _headerCoreMac;

        public RawHeader(string id, uint headerCoreLength, uint headerPaddingLength, uint cipherPaddingLength)
        {
            Id = id;
            HeaderCoreLength = headerCoreLength;
            HeaderPaddingLength = headerPaddingLength;
            CipherPaddingLength = cipherPaddingLength;
        }

        /// <summary>
        /// 4 id bytes plus 3 × 4 length bytes make 16, and the 32 MAC bytes bring the total to 48.
        /// </summary>
        public const int NumTotalBytes = 48;

        public RawHeader(Stream stream, bool resetPosition = true)
        {
            byte[] rawHeader = ReadRawBytes(stream, resetPosition);
            string id = Encoding.UTF8.GetString(rawHeader, 0, 4);
            // The id is checked before any field is stored, so a foreign file raises
            // InvalidDataException through Assert.Exception rather than giving a half-filled
            // header.
            if (id != Id01 && id != Id02)
            {
                throw Assert.Exception(new System.IO.InvalidDataException("Id does not match [start] [got] " + id + " [end]"), Log.FileSystem);
            }
            Id = id;
            // Offsets 4, 8 and 12 hold the lengths in the order GetBytes writes them, and the MAC
            // fills offsets 16 to 47.
            HeaderCoreLength = BitConverter.ToUInt32(rawHeader, 4);
            HeaderPaddingLength = BitConverter.ToUInt32(rawHeader, 8);
            CipherPaddingLength = BitConverter.ToUInt32(rawHeader, 12);

            HeaderCoreMacBytes = rawHeader.CopyByteArrayTo(16, 32);
        }

        /// <summary>
        /// When the stream can seek, this always writes at offset 0, whatever resetPosition says.
        /// resetPosition only decides whether the old position is restored, and the finally block
        /// restores it even if the write throws. On a stream that cannot seek, the block goes at
        /// the current position.
        /// </summary>
        public void Write(FileStream stream, bool resetPosition = true)
        {
            var oldPos = -1L;
            try
            {
                if (stream.CanSeek)
                {
                    if (resetPosition)
                    {
                        oldPos = stream.Position;
                    }

                    stream.Seek(0, SeekOrigin.Begin);
                }

                // Passing the current MAC back leaves HeaderCoreMacBytes unchanged. It must
                // already be set, by the stream constructor or an earlier GetBytes call, or the
                // write fails on a null array.
                var buffer = GetBytes(HeaderCoreMacBytes);
                stream.Write(buffer, 0, buffer.Length);
            }
            finally
            {
                if (oldPos >= 0)
                {
                    stream.Seek(oldPos, SeekOrigin.Begin);
                }
            }
        }

        public string Id
        {
            get => _id;
            set => _id = value;
        }

        public uint CipherPaddingLength
        {
            get => _cipherPaddingLength;
            set => _cipherPaddingLength = value;
        }

        public uint HeaderCoreLength
        {
            get => _headerCoreLength;
            set => _headerCoreLength = value;
        }

        public uint HeaderPaddingLength
        {
            get => _headerPaddingLength;
            set => _headerPaddingLength = value;
        }

        public byte[] HeaderCoreMacBytes
        {
            get => _headerCoreMac;
            set => _headerCoreMac = value;
        }

        /// <summary>
        /// Stores headerCoreMacBytes as this header's MAC as a side effect, so a later Write emits
        /// the same bytes. Only a 32-byte MAC keeps the block at NumTotalBytes. Example: with Id
        /// "bc02" and lengths 100, 12 and 4, the block is "bc02", then three 4-byte integers, then
        /// the MAC.
        /// </summary>
        public byte[] GetBytes(byte[] headerCoreMacBytes)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                byte[] headerStart = Encoding.UTF8.GetBytes(Id);
                ms.Write(headerStart, 0, headerStart.Length);

                byte[] bufferLength = BitConverter.GetBytes(HeaderCoreLength);
                ms.Write(bufferLength, 0, bufferLength.Length);

                byte[] bufferPaadLength = BitConverter.GetBytes(HeaderPaddingLength);
                ms.Write(bufferPaadLength, 0, bufferPaadLength.Length);

                byte[] bufferCipherPadding = BitConverter.GetBytes(CipherPaddingLength);
                ms.Write(bufferCipherPadding, 0, bufferCipherPadding.Length);

                HeaderCoreMacBytes = headerCoreMacBytes;
                ms.Write(HeaderCoreMacBytes, 0, HeaderCoreMacBytes.Length);

                return ms.ToArray();
            }
        }


        /// <summary>
        /// MemberwiseClone copies fields one by one, so the copy and the original share one MAC
        /// array.
        /// </summary>
        public T DeepCopy<T>() where T : class
        {
            return (T)MemberwiseClone();
        }

        public override string ToString()
        {
            var output = new System.Collections.Generic.Dictionary<string, object>();

            output.Add("ID of header structure", Id);
            output.Add("Length of header", HeaderCoreLength);
            output.Add("Header padding", HeaderPaddingLength);
            output.Add("Cipher padding", CipherPaddingLength);
            output.Add("Hash of header [base64]", HeaderCoreMacBytes);

            return JsonParser.Instance.WriteAsString(output, JsonParser.Options.Pretty);
        }

        /// <summary>
        /// The stream goes to offset 0 only when resetPosition is true and it can seek, and the old
        /// position is then put back. Otherwise the read starts at the current position and leaves
        /// the stream advanced. Any bytes the read does not fill stay zero.
        /// </summary>
        public static byte[] ReadRawBytes(Stream stream, bool resetPosition = true)
        {
            var seekPosition = -1L;
            if (resetPosition && stream.CanSeek)
            {
                seekPosition = stream.Position;
                stream.Seek(0, SeekOrigin.Begin);
            }

            byte[] rawHeader = new byte[NumTotalBytes];
            stream.Read(rawHeader, 0, rawHeader.Length);

            if (seekPosition >= 0)
            {
                stream.Seek(seekPosition, SeekOrigin.Begin);
            }

            return rawHeader;
        }
    }
}
