/*
 * Reads and writes a fixed 48-byte block at the front of a stream. The block holds a
 * four-character ASCII identifier, three unsigned 32-bit lengths (header core, header padding and
 * cipher padding) and 32 bytes kept in HeaderCoreMacBytes. The static offsets define this layout,
 * and both the stream constructor and Write follow it field by field. By default both seek to the
 * start of a seekable stream and afterwards put the position back where it was.
 */
using System;
using System.IO;
using System.Text;
using Rentevia.Common;
using Rentevia.Core.IEncryption.IHeaders;

namespace Rentevia.Encryption.Headers
{
    public class RawHeader : IRawHeader
    {
        /// <summary>
        /// Written as ASCII at offset 0 and compared exactly on reading; any other four bytes make
        /// the stream constructor throw InvalidDataException.
        /// </summary>
        public static string Id = "BCVH";

        public static int OffsetIdBytes = 0;

        public static int NumIdBytes = 4;

        /// <summary>
        /// Offsets are computed once, at type initialization, from the fields declared above them,
        /// so these declarations must stay in this order. The resulting layout is id 0-3, core
        /// length 4-7, header padding 8-11, cipher padding 12-15 and MAC 16-47.
        /// </summary>
        public static int OffsetHeaderCoreBytes = OffsetIdBytes + NumIdBytes;

        public static int NumHeaderCoreBytes = 4;

        public static int OffsetHeaderPaddingBytes = OffsetHeaderCoreBytes + NumHeaderCoreBytes;

        public static int NumHeaderPaddingBytes = 4;

        public static int OffsetCipherPaddingBytes = OffsetHeaderPaddingBytes + NumHeaderPaddingBytes;

        public static int NumCipherPaddingBytes = 4;

        public static int OffsetHeaderCoreMacBytes = OffsetCipherPaddingBytes + NumCipherPaddingBytes;

        public static int NumHeaderCoreMacBytes = 32;

        /// <summary>
        /// 4 + 4 + 4 + 4 + 32 = 48, the size of the buffer ReadRawBytes fills.
        /// </summary>
        public static int NumTotalBytes
        {
            get
            {
                return NumIdBytes + NumHeaderCoreBytes + NumHeaderPaddingBytes + NumCipherPaddingBytes + NumHeaderCoreMacBytes;
            }
        }

        /// <summary>
        /// Leaves HeaderCoreMacBytes null, so an instance built this way has to be written through
        /// the overload that takes MAC bytes.
        /// </summary>
        public RawHeader(uint headerCoreLength, uint headerPaddingLength, uint cipherPaddingLength)
        {
            this.HeaderCoreLength = headerCoreLength;
            this.HeaderPaddingLength = headerPaddingLength;
            this.CipherPaddingLength = cipherPaddingLength;
        }

        public RawHeader(Stream stream, bool resetPosition = true)
        {
            var buffer = RawHeader.ReadRawBytes(stream, resetPosition);

            var id = Encoding.ASCII.GetString(buffer, OffsetIdBytes, NumIdBytes);
            if (id != Id)
            {
                throw new InvalidDataException();
            }

            // BitConverter uses the machine's byte order, matching what Write produces with
            // BitConverter.GetBytes.
            this.HeaderCoreLength = BitConverter.ToUInt32(buffer, OffsetHeaderCoreBytes);
            this.HeaderPaddingLength = BitConverter.ToUInt32(buffer, OffsetHeaderPaddingBytes);
            this.CipherPaddingLength = BitConverter.ToUInt32(buffer, OffsetCipherPaddingBytes);
            this.HeaderCoreMacBytes = CommonUtils.CopyByteArrayTo(buffer, OffsetHeaderCoreMacBytes, NumHeaderCoreMacBytes);
        }

        public uint CipherPaddingLength { get; set; }

        public uint HeaderCoreLength { get; set; }

        public uint HeaderPaddingLength { get; set; }

        public byte[] HeaderCoreMacBytes { get; set; }

        public void Write(Stream stream, bool resetPosition = true)
        {
            this.Write(stream, this.HeaderCoreMacBytes, resetPosition);
        }

        /// <summary>
        /// Writes at the start when resetPosition is set and the stream can seek, otherwise at the
        /// current position. The MAC array is stored on the instance and written at its own length,
        /// while readers take exactly 32 bytes. The finally block restores the old position even
        /// when a write throws.
        /// </summary>
        public void Write(Stream stream, byte[] headerCoreMacBytes, bool resetPosition = true)
        {
            var streamPosition = -1L;
            try
            {
                if (resetPosition && stream.CanSeek)
                {
                    streamPosition = stream.Position;
                    stream.Seek(0, SeekOrigin.Begin);
                }

                var idBytes = Encoding.ASCII.GetBytes(Id);
                stream.Write(idBytes, 0, idBytes.Length);

                var headerCoreLengthBytes = BitConverter.GetBytes(this.HeaderCoreLength);
                stream.Write(headerCoreLengthBytes, 0, headerCoreLengthBytes.Length);

                var headerPaddingLengthBytes = BitConverter.GetBytes(this.HeaderPaddingLength);
                stream.Write(headerPaddingLengthBytes, 0, headerPaddingLengthBytes.Length);

                var cipherPaddingLengthBytes = BitConverter.GetBytes(this.CipherPaddingLength);
                stream.Write(cipherPaddingLengthBytes, 0, cipherPaddingLengthBytes.Length);

                this.HeaderCoreMacBytes = headerCoreMacBytes;
                stream.Write(this.HeaderCoreMacBytes, 0, this.HeaderCoreMacBytes.Length);

                stream.Flush();
            }
            finally
            {
                if (streamPosition >= 0)
                {
                    stream.Seek(streamPosition, SeekOrigin.Begin);
                }
            }
        }

        /// <summary>
        /// Fills a 48-byte buffer from offset 0, or from the current position for non-seekable
        /// streams or when resetPosition is false. It then restores the position if it moved it.
        /// </summary>
        public static byte[] ReadRawBytes(Stream stream, bool resetPosition = true)
        {
            var streamPosition = -1L;
            if (resetPosition && stream.CanSeek)
            {
                streamPosition = stream.Position;
                stream.Seek(0, SeekOrigin.Begin);
            }

            var buffer = new byte[RawHeader.NumTotalBytes];
            stream.Read(buffer, 0, buffer.Length);

            if (streamPosition >= 0)
            {
                stream.Seek(streamPosition, SeekOrigin.Begin);
            }

            return buffer;
        }
    }
}
