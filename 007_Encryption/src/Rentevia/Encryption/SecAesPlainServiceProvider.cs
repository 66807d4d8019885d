using System.IO;
using System.Security.Cryptography;
using Rentevia.Common;
using Rentevia.Common.Encrypting;
using Rentevia.Core;
using Rentevia.Core.IEncryption;

namespace Rentevia.Encryption
{
    internal class SecAesPlainServiceProvider : SecCryptoServiceProvider, ISecAesCryptoServiceProvider
    {
        private PaddingMode _paddingMode;

        public byte[] Iv { get; set; }

        public SecAesPlainServiceProvider(PaddingMode paddingMode = PaddingMode.PKCS7)
        {
            _paddingMode = paddingMode;
        }

        /// <inheritdoc />
        public override byte[] Encrypt(byte[] input, MacMode macMode = MacMode.Mac)
        {
            using (var memoryStream = new MemoryStream())
            {
                this.Crypt(memoryStream, 0, input, 0, input.Length, CryptoStreamMode.Write);
                // Encrypt writes with offset 0 into an empty stream, so the output is the input
                // followed by any padding.
                return memoryStream.ToArray();
            }
        }

        /// <inheritdoc />
        public override byte[] Decrypt(byte[] input, MacMode macMode = MacMode.Mac)
        {
            using (var memoryStream = new MemoryStream(input))
            {
                // Sized to the whole input, so a read can return padding bytes too; they are
                // removed below.
                var output = new byte[input.Length];
                // Only one Read call is made, so the result can be shorter than the stream if the
                // stream returns fewer bytes.
                var read = this.Crypt(memoryStream, 0, output, 0, output.Length, CryptoStreamMode.Read);
                if (this._paddingMode == PaddingMode.PKCS7 && read > 0)
                    read -= output[read - 1];
                return CommonUtils.CopyByteArrayTo(output, 0, read);
            }
        }

        /// <summary>
        /// Encrypts or decrypts the given input.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="offset">The start position within the stream.</param>
        /// <param name="buffer">The input buffer.</param>
        /// <param name="bufferOffset">The offset within the input buffer.</param>
        /// <param name="bufferLength">The length of the input or output within the buffer.</param>
        /// <param name="streamMode">The stream mode.</param>
        /// <returns>the number of bytes read</returns>
        public int Crypt(Stream stream, long offset, byte[] buffer, int bufferOffset, int bufferLength, CryptoStreamMode streamMode)
        {
            // seek
            if (stream.CanSeek)
                stream.Seek(offset, SeekOrigin.Begin);

            // encrypt
            if (streamMode == CryptoStreamMode.Write)
            {
                // write data
                stream.Write(buffer, bufferOffset, bufferLength);

                // append padding
                if (this._paddingMode == PaddingMode.PKCS7)
                {
                    // Always pads 1 to 16 bytes, never 0: 20 bytes gets 12 bytes of 0x0C, and 32
                    // bytes gets a full block of 16 bytes of 0x10.
                    var paddingValue = (uint)(16 - (bufferLength % 16));
                    var padding = new byte[paddingValue];

                    for (var i = 0; i < paddingValue; i++)
                        padding[i] = (byte)paddingValue;

                    stream.Write(padding, 0, padding.Length);
                }

                // flush
                stream.Flush();

                // return
                return 0;
            }

            // decrypt
            var read = stream.Read(buffer, bufferOffset, bufferLength);
            // In read mode the stream bytes are returned as they are, with no padding check or
            // removal.
            return read;
        }

        /// <inheritdoc />
        public override byte[] GetMac256(byte[] input)
        {
            // The checksum is a plain SHA-256 hash of the data, with no key.
            return HashUtils.ComputeSHA256Hash(input);
        }

        /// <inheritdoc />
        public override void Dispose()
        {
        }
    }
}
