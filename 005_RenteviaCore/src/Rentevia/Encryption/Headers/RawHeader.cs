/*
 * Reads and writes the fixed 48-byte binary block at the start of a stream. The block holds a
 * 4-byte UTF-8 id that must be one of two known values, three 32-bit lengths for the header core,
 * its padding and the cipher padding, and a 32-byte MAC of the header core. The stream constructor
 * parses the block through ReadRawBytes, and Write lays out the same fields through GetBytes, so
 * both sides share one layout.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Rentevia.Core;
using Fenvivia.Common;
using Fenvivia.Common.IO;
using Fenvivia.Common.Serialization;
using FileStream = Fenvivia.Common.IO.FileStream;

namespace Rentevia.Encryption.Headers
{
    public class RawHeader : IRawHeader, ICopyable
    {
        public const string Id01 = "bc01";
        public const string Id02 = "bc02";

        public RawHeader(string id, uint headerCoreLength, uint headerPaddingLength, uint cipherPaddingLength)
        {
            Id = id;
            HeaderCoreLength = headerCoreLength;
            HeaderPaddingLength = headerPaddingLength;
            CipherPaddingLength = cipherPaddingLength;
        }

        public RawHeader(Stream stream, bool resetPosition = true)
        {
            var bytes = ReadRawBytes(stream, resetPosition);

            // Layout by offset: id 0–3, core length 4–7, header padding 8–11, cipher padding
            // 12–15, MAC 16–47; the integers use BitConverter's platform byte order, matching
            // GetBytes.
            var id = Encoding.UTF8.GetString(bytes, 0, 4);
            if (id != Id01 && id != Id02)
            {
                // Any other 4-byte prefix rejects the block before any field is set.
                throw new System.IO.InvalidDataException();
            }

            Id = id;
            HeaderCoreLength = BitConverter.ToUInt32(bytes, 4);
            HeaderPaddingLength = BitConverter.ToUInt32(bytes, 8);
            CipherPaddingLength = BitConverter.ToUInt32(bytes, 12);
            HeaderCoreMacBytes = CommonUtils.CopyByteArrayTo(bytes, 16, 32);
        }

        public static int NumTotalBytes => 48;

        private string _id;

        private uint _cipherPaddingLength;

        private uint _headerCoreLength;

        private uint _headerPaddingLength;

        private byte[] _headerCoreMacBytes;        

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public uint CipherPaddingLength
        {
            get { return _cipherPaddingLength; }
            set { _cipherPaddingLength = value; }
        }

        public uint HeaderCoreLength
        {
            get { return _headerCoreLength; }
            set { _headerCoreLength = value; }
        }

        public uint HeaderPaddingLength
        {
            get { return _headerPaddingLength; }
            set { _headerPaddingLength = value; }
        }
        
        public byte[] HeaderCoreMacBytes
        {
            get { return _headerCoreMacBytes; }
            set { _headerCoreMacBytes = value; }
        }

        public void Write(FileStream stream, bool resetPosition = true)
        {
            // Stays -1 when the stream cannot seek or resetPosition is false, and then the stream
            // is left just past the written bytes; a stream that cannot seek is written at its
            // current position rather than at offset 0.
            long removeOffset = -1;
            try
            {
                if (stream.CanSeek)
                {
                    if (resetPosition)
                    {
                        removeOffset = stream.Position;
                    }

                    stream.Seek(0, SeekOrigin.Begin);
                }

                // HeaderCoreMacBytes must be set before Write, because GetBytes reads its length;
                // passing it back in keeps it unchanged.
                var headerbBytes = GetBytes(HeaderCoreMacBytes);
                stream.Write(headerbBytes, 0, headerbBytes.Length);
            }
            finally
            {
                if (removeOffset >= 0)
                {
                    stream.Seek(removeOffset, SeekOrigin.Begin);
                }
            }
        }
        
        /// <summary>
        /// Writes the fields in the order the stream constructor reads them, and replaces
        /// HeaderCoreMacBytes with the argument as a side effect. The result is 48 bytes only when
        /// Id encodes to 4 bytes and the MAC is 32 bytes long.
        /// </summary>
        public byte[] GetBytes(byte[] headerCoreMacBytes)
        {
            using (var memoryStream = new MemoryStream())
            {
                var idBytes = Encoding.UTF8.GetBytes(Id);
                memoryStream.Write(idBytes, 0, idBytes.Length);

                var headerCoreLengthBytes = BitConverter.GetBytes(HeaderCoreLength);
                memoryStream.Write(headerCoreLengthBytes, 0, headerCoreLengthBytes.Length);

                var headerPaddingLengthBytes = BitConverter.GetBytes(HeaderPaddingLength);
                memoryStream.Write(headerPaddingLengthBytes, 0, headerPaddingLengthBytes.Length);

                var cipherPaddingLengthBytes = BitConverter.GetBytes(CipherPaddingLength);
                memoryStream.Write(cipherPaddingLengthBytes, 0, cipherPaddingLengthBytes.Length);

                HeaderCoreMacBytes = headerCoreMacBytes;
                memoryStream.Write(HeaderCoreMacBytes, 0, HeaderCoreMacBytes.Length);

                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// MemberwiseClone copies field values, so the copy shares the same HeaderCoreMacBytes
        /// array with this instance.
        /// </summary>
        public T DeepCopy<T>() where T : class
        {
            return (T)MemberwiseClone();
        }

        public override string ToString()
        {
            var dict = new Dictionary<string, object>
            {
                {"_id", Id},
                {"_headerCoreLength", HeaderCoreLength},
                {"_headerPaddingLength", HeaderPaddingLength},
                {"_cipherPaddingLength", CipherPaddingLength},
                {"_headerCoreMacBytes", HeaderCoreMacBytes},
            };

            return JsonParser.Instance.WriteAsString(dict, JsonParser.Options.Indent);
        }

        /// <summary>
        /// Reads from offset 0 and afterwards restores the earlier position, but only when
        /// resetPosition is true and the stream can seek; otherwise it reads from the current
        /// position and leaves the stream advanced.
        /// </summary>
        public static byte[] ReadRawBytes(Stream stream, bool resetPosition = true)
        {
            long removeOffset = -1;
            if (resetPosition && stream.CanSeek)
            {
                removeOffset = stream.Position;

                stream.Seek(0, SeekOrigin.Begin);
            }

            var result = new byte[NumTotalBytes];
            stream.Read(result, 0, result.Length);

            if (removeOffset >= 0)
            {
                stream.Seek(removeOffset, SeekOrigin.Begin);
            }

            return result;
        }
    }
}
