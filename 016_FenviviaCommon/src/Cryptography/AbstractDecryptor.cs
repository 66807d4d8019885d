using System;
using System.IO;

namespace Fenvivia.Common.Cryptography
{
    /// <summary>
    /// Base of the RSA providers: data longer than one RSA block is encrypted block by block and
    /// the cipher blocks are joined. The authenticated forms put the SHA-256 of the data in front
    /// of it before encrypting and check it after decrypting.
    /// </summary>
    public abstract class AbstractDecryptor : ISecRsaCryptoServiceProvider
    {
        /// <summary>
        /// OAEP padding takes this many bytes of every block.
        /// </summary>
        private const int PaddingOverhead = 72;

        private int KeyLength => ActualKeySize / 8;

        private int BlockLength => KeyLength - PaddingOverhead;

        public abstract int ActualKeySize { get; }

        /// <summary>
        /// Encrypts (Write) or decrypts (Read) a single block.
        /// </summary>
        public abstract byte[] Transform(byte[] data, CryptoStreamMode mode);

        public abstract bool Verify(byte[] data, HMAC hmac, byte[] signature);

        public abstract void Dispose();

        public byte[] Encrypt(byte[] data)
        {
            return TransformBlocks(data, BlockLength, CryptoStreamMode.Write);
        }

        public byte[] EncryptAuthenticated(byte[] data)
        {
            return Encrypt(CommonUtils.Combine(GetMac(data), data));
        }

        public byte[] Decrypt(byte[] data)
        {
            return TransformBlocks(data, KeyLength, CryptoStreamMode.Read);
        }

        public byte[] DecryptAuthenticated(byte[] data)
        {
            var plain = Decrypt(data);
            var macLength = HashUtils.GetHmacLength(HMAC.SHA256);
            if (plain.Length < macLength)
            {
                throw new InvalidMacException();
            }

            var mac = CommonUtils.CopyByteArrayTo(plain, 0, macLength);
            var result = CommonUtils.CopyByteArrayTo(plain, macLength, plain.Length - macLength);
            if (!VerifyMac(mac, result))
            {
                throw new InvalidMacException();
            }

            return result;
        }

        public byte[] GetMac(byte[] data)
        {
            return HashUtils.ComputeSHA256Hash(data);
        }

        public bool VerifyMac(byte[] mac, byte[] data)
        {
            return HashUtils.ConstantTimeCompare(mac, GetMac(data));
        }

        private byte[] TransformBlocks(byte[] data, int blockLength, CryptoStreamMode mode)
        {
            if (data.Length <= blockLength)
            {
                return Transform(data, mode);
            }

            using (var stream = new MemoryStream())
            {
                for (var offset = 0; offset < data.Length; offset += blockLength)
                {
                    var block = Transform(CommonUtils.CopyByteArrayTo(data, offset, Math.Min(blockLength, data.Length - offset)), mode);
                    stream.Write(block, 0, block.Length);
                }

                return stream.ToArray();
            }
        }
    }
}
