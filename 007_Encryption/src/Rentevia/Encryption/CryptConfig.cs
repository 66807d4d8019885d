/*
 * Holds the key, init vector, salt and checksum for one encryption setup, and serializes the
 * non-key parts. Merged lays out the init vector (16 bytes), the salt (20) and the 8-byte checksum
 * as 44 bytes, which the two merged-array constructors split back apart. The key is never part of
 * Merged, so it must either be derived again from a passphrase with PBKDF2 (Rfc2898DeriveBytes,
 * 5000 iterations, 16-byte output) or be passed in. Random creates a fresh salt and init vector
 * from the system RNG, together with either random or passphrase-derived key bytes.
 */
using System;
using System.Security.Cryptography;
using Rentevia.Common;
using Rentevia.Common.Encrypting;

namespace Rentevia.Encryption
{
    public class CryptConfig
    {
        public const int SALT_LENGTH = 20;
        public const int KEY_LENGTH = 16;
        public const int INITVECTOR_LENGTH = 16;
        public const int CHECKSUM_LENGTH = 8;
        public const int MERGED_LENGTH = 44;
        public const int KDFITERATIONS = 5000;

        public CryptConfig(byte[] key, byte[] initVector, byte[] salt)
        {
            Salt = salt;
            InitVector = initVector;
            Key = key;
            // The checksum is computed from the init vector and key, whereas the merged-array
            // constructors read a stored checksum and do not recompute it.
            CheckSum = CipherUtils.Mac32(initVector, key);
        }

        public CryptConfig(byte[] merged, string passphrase)
        {
            InitVector = new byte[INITVECTOR_LENGTH];
            Buffer.BlockCopy(merged, 0, InitVector, 0, INITVECTOR_LENGTH);

            Salt = new byte[SALT_LENGTH];
            Buffer.BlockCopy(merged, INITVECTOR_LENGTH, Salt, 0, SALT_LENGTH);

            var checkSumBody = new byte[CHECKSUM_LENGTH];
            // The offset KEY_LENGTH + SALT_LENGTH equals 36, the same as INITVECTOR_LENGTH +
            // SALT_LENGTH because both lengths are 16, so the checksum occupies bytes 36 to 43.
            Buffer.BlockCopy(merged, KEY_LENGTH + SALT_LENGTH, checkSumBody, 0, CHECKSUM_LENGTH);

            // BitConverter uses the machine's byte order, which matches CheckSumBytes, since that
            // property also writes with BitConverter.
            CheckSum = BitConverter.ToInt64(checkSumBody, 0);

            // The key is derived again from the passphrase and the stored salt, so the same
            // passphrase and merged bytes reproduce the key made by Random(passphrase).
            var key = new Rfc2898DeriveBytes(passphrase, Salt, KDFITERATIONS);
            Key = key.GetBytes(KEY_LENGTH);
        }

        public CryptConfig(byte[] merged, byte[] key)
        {
            InitVector = new byte[INITVECTOR_LENGTH];
            Buffer.BlockCopy(merged, 0, InitVector, 0, INITVECTOR_LENGTH);

            Salt = new byte[SALT_LENGTH];
            Buffer.BlockCopy(merged, INITVECTOR_LENGTH, Salt, 0, SALT_LENGTH);

            var checkSumBody = new byte[CHECKSUM_LENGTH];
            Buffer.BlockCopy(merged, KEY_LENGTH + SALT_LENGTH, checkSumBody, 0, CHECKSUM_LENGTH);

            CheckSum = BitConverter.ToInt64(checkSumBody, 0);
            Key = key;
        }

        public byte[] Key
        {
            get;
            private set;
        }

        public byte[] InitVector
        {
            get;
            private set;
        }

        public byte[] Salt
        {
            get;
            private set;
        }

        public long CheckSum
        {
            get;
            private set;
        }

        private byte[] CheckSumBytes
        {
            get
            {
                return BitConverter.GetBytes(CheckSum);
            }
        }

        public byte[] Merged
        {
            get
            {
                // The argument order init vector, salt, checksum matches the offsets the
                // merged-array constructors read.
                return CommonUtils.Combine(InitVector, Salt, CheckSumBytes);
            }
        }

        public string MergedBase64
        {
            get
            {
                return Convert.ToBase64String(Merged);
            }
        }

        public static CryptConfig Random()
        {
            var cryptoProvider = new RNGCryptoServiceProvider();

            var salt = new byte[SALT_LENGTH];
            cryptoProvider.GetBytes(salt);

            var initVector = new byte[INITVECTOR_LENGTH];
            cryptoProvider.GetBytes(initVector);

            // This key is random rather than derived, so it cannot be recovered from Merged and
            // must be kept separately for the byte-key constructor.
            var key = new byte[KEY_LENGTH];
            cryptoProvider.GetBytes(key);

            var cryptConfig = new CryptConfig(key, initVector, salt);

            return cryptConfig;
        }

        public static CryptConfig Random(string passphrase)
        {
            var cryptoProvider = new RNGCryptoServiceProvider();

            var salt = new byte[SALT_LENGTH];
            cryptoProvider.GetBytes(salt);

            var initVector = new byte[INITVECTOR_LENGTH];
            cryptoProvider.GetBytes(initVector);

            var deriveBytes = new Rfc2898DeriveBytes(passphrase, salt, KDFITERATIONS);
            var key = deriveBytes.GetBytes(KEY_LENGTH);

            var cryptConfig = new CryptConfig(key, initVector, salt);

            return cryptConfig;
        }
    }
}
