namespace Fenvivia.Common.Cryptography
{
    using System;
    using System.Text;

    /// <summary>
    /// PBKDF2 over a chosen HMAC; output is a stream, so successive GetBytes calls continue where
    /// the last one stopped.
    /// </summary>
    public class SecRfc2898DeriveBytes
    {
        /// <summary>
        /// PBKDF2 block numbers start at 1, not 0.
        /// </summary>
        private uint blockIndex = 1;
        private readonly int digestLength;
        private byte[] bufferBytes;
        /// <summary>
        /// Unused tail of the last block lies between bufferStartIndex and bufferEndIndex.
        /// </summary>
        private int bufferEndIndex;
        private int bufferStartIndex;

        /// <summary>
        /// Gets the HMAC object used to perform password-based encryption..
        /// </summary>
        /// <value>The HMAC object.</value>
        public HMAC Hmac { get; private set; }

        /// <summary>
        /// Gets a reference to the byte array for password-based encryption.
        /// </summary>
        /// <value>An array of bytes.</value>
        public byte[] Password { get; private set; }

        /// <summary>
        /// Gets a reference to the salt value to perform password-based encryption.
        /// </summary>
        /// <value>An array of bytes.</value>
        public byte[] Salt { get; private set; }

        /// <summary>
        /// Gets the number of iterations to perform password-based encryption.
        /// </summary>
        /// <value>The iteration count.</value>
        public int IterationCount { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Fenvivia.Common.Cryptography.SecRfc2898DeriveBytes"/> class.
        /// </summary>
        /// <param name="hmac">HMAC to use.</param>
        /// <param name="password">UTF8 password.</param>
        /// <param name="salt">UTf8 salt.</param>
        /// <param name="iterations">Iterations.</param>
        public SecRfc2898DeriveBytes(
            HMAC hmac,
            byte[] password,
            byte[] salt,
            int iterations)
        {
            if (salt == null)
            {
                throw new ArgumentNullException("salt", "Salt cannot be null.");
            }

            if (password == null)
            {
                throw new ArgumentNullException("password", "Password cannot be null.");
            }

            this.Hmac = hmac;
            this.Password = password;
            this.Salt = salt;
            this.IterationCount = iterations;

            // Block size equals the HMAC output length, e.g. 64 bytes for SHA512.
            this.digestLength = HashUtils.GetHmacLength(hmac);
            this.bufferBytes = new byte[this.digestLength];
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Fenvivia.Common.Cryptography.SecRfc2898DeriveBytes"/> class.
        /// </summary>
        /// <param name="password">UTF8 password.</param>
        /// <param name="salt">UTf8 salt.</param>
        /// <param name="iterations">Iterations.</param>
        public SecRfc2898DeriveBytes(
            string password,
            string salt,
            int iterations)
            : this(
                HMAC.SHA512,
                Encoding.UTF8.GetBytes(password),
                Encoding.UTF8.GetBytes(salt),
                iterations)
        {
        }

        /// <summary>
        /// Generates a pseudo-random key from a password, salt And iteration count.
        /// </summary>
        /// <param name="count">The number of pseudo-random key bytes to generate.</param>
        /// <returns>The byte[].</returns>
        /// <remarks>
        /// Net Framework port of PBKDF2 (Rfc2898 Specification).
        /// </remarks>
        /// <exception cref="InvalidOperationException">
        /// This exception is thrown when more key material is requested than can be generated.
        /// This happens if (2^32 -1) * hash algorithm length hash was already returned by a prior call to this method.
        /// </exception>
        public byte[] GetBytes(int count)
        {
            // Leftover bytes from the previous block are served first, so two calls of 32 give the
            // same bytes as one call of 64.
            int pos;

            var result = new byte[count];
            pos = 0;

            int remainder = this.bufferEndIndex - this.bufferStartIndex;
            if (remainder > 0)
            {
                // When the request fits inside the leftover, only the start index moves and no new
                // block is computed.
                if (count < remainder)
                {
                    Buffer.BlockCopy(this.bufferBytes, this.bufferStartIndex, result, 0, count);
                    this.bufferStartIndex += count;
                    return result;
                }

                Buffer.BlockCopy(this.bufferBytes, this.bufferStartIndex, result, 0, remainder);
                this.bufferStartIndex = this.bufferEndIndex = 0;
                pos += remainder;
            }

            while (pos < count)
            {
                var bytesToCopy = count - pos;
                this.bufferBytes = this.Func();

                // Whole blocks are copied while more than one block is still needed.
                if (bytesToCopy > this.digestLength)
                {
                    Buffer.BlockCopy(this.bufferBytes, 0, result, pos, this.digestLength);
                    pos += this.digestLength;
                }
                else
                {
                    // The last block may be used only in part; its remainder is kept for the next
                    // call. An exact fit stores an empty remainder.
                    Buffer.BlockCopy(this.bufferBytes, 0, result, pos, bytesToCopy);
                    this.bufferStartIndex = bytesToCopy;
                    this.bufferEndIndex = this.digestLength;
                    return result;
                }
            }

            return result;
        }

        private byte[] Func()
        {
            // The 4 extra bytes hold the block index after the salt.
            var saltedValue = new byte[this.Salt.Length + 4];

            // salt of the derivation
            Buffer.BlockCopy(this.Salt, 0, saltedValue, 0, this.Salt.Length);

            // blockIndex to get hash changes for each call of this method, i.e. each generated block
            Buffer.BlockCopy(InternalGetBytes(this.blockIndex), 0, saltedValue, this.Salt.Length, 4);

            // first iteration is hash of (Salt + BlockIndex) with Password as key
            var result = HashUtils.ComputeHash(this.Hmac, saltedValue, this.Password);

            // continue while # of iterations
            // each iteration hashes the previous hash and XORs result forming another BufferBlock
            var bufferblock = result;
            // Iteration 1 is the hash above; an IterationCount of 1 or less returns that hash
            // alone.
            for (var iteration = 2; iteration <= this.IterationCount; iteration++)
            {
                // Each round hashes the previous round's output, not the running XOR.
                bufferblock = HashUtils.ComputeHash(this.Hmac, bufferblock, this.Password);
                for (var i = 0; i < this.digestLength; i++)
                {
                    result[i] ^= bufferblock[i];
                }
            }

            // Checked after computing, so block 2^32 - 1 is still returned and only the next
            // request fails.
            if (this.blockIndex == uint.MaxValue)
            {
                throw new InvalidOperationException("Derived key too long.");
            }

            this.blockIndex += 1;

            return result;
        }

        // always Big Endian
        private static byte[] InternalGetBytes(uint i)
        {
            var buffer = BitConverter.GetBytes(i);

            if (BitConverter.IsLittleEndian)
            {
                // PBKDF2 encodes the block index big-endian, so on little-endian hosts the bytes
                // are reversed; block 1 becomes 00 00 00 01.
                return new[] { buffer[3], buffer[2], buffer[1], buffer[0] };
            }

            return buffer;
        }
    }
}
