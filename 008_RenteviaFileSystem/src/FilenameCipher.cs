/*
 * Turns single file or directory names into encrypted base-4096 text and back, and decodes whole
 * paths one segment at a time. EncodeName builds a binary record with a format tag, a one-byte
 * hash of the key holder's id, a five-byte truncated HMAC of the plaintext name and the
 * ciphertext, then base-4096 encodes it. DecodeName parses that record, finds candidate keys by
 * the hash byte through GetFilenameKey, and accepts the first key whose recomputed MAC matches.
 * CryptName does two passes of AES-CFB, with FlipBytes and ShuffleBytes/UnshuffleBytes between
 * them. DecodePath caches decoded paths in a static dictionary that ClearNameCache empties from
 * time to time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;
using System.Threading;
using Rentevia.Common.Tracing;
using Rentevia.Core;
using Rentevia.Core.Exceptions;
using Rentevia.Core.IEncryption.IKeys;
using Rentevia.Core.IEncryption;
using Rentevia.Core.IUserManagment;
using Rentevia.Common;
using Rentevia.Common.Extensions;
using Rentevia.Common.Encrypting;

namespace Rentevia.FileSystem
{
    public static class FilenameCipher
    {
        /// <summary>
        /// Byte layout of a decoded name record: byte 0 holds Tag, byte 1 the key-holder id hash,
        /// bytes 2 to 6 the MAC, and the ciphertext starts at byte 7 and is exactly as long as the
        /// UTF-8 name.
        /// </summary>
        public const int TagOffset = 0;
        /// <summary>
        /// DecodeName hands any record whose first byte differs from this value to
        /// FileSystemUtils.DecryptV1Filename.
        /// </summary>
        public const byte Tag = 1;
        public const int KeyHolderIdHashOffset = 1;
        public const int MacOffset = 2;
        public const int MacLength = 5;
        public const int CiphertextOffset = MacOffset + MacLength;

        private static Dictionary<string, string> nameCipherCacheA = new Dictionary<string, string>();
        private static Dictionary<string, string> nameCipherCacheB = new Dictionary<string, string>();
        private static Dictionary<string, string> nameCipherPathCache = new Dictionary<string, string>();

        public static Thread ClearNameCacheThread = null;

        /// <summary>
        /// Returns the AES key of every holder whose UTF-8 id, passed through Mac8, equals the
        /// given byte, in list order. One byte can match several holders, so callers must try each
        /// key. An empty list means no holder matches.
        /// </summary>
        public static List<IAesKey> GetFilenameKey(List<IKeyHolder> keyHolders, byte keyHolderIdHash)
        {
            var filenameKeys = new List<IAesKey>();

            foreach (var keyHolder in keyHolders)
            {
                var keyHolderIdBytes = Encoding.UTF8.GetBytes(keyHolder.Id);
                var hash = CipherUtils.Mac8(keyHolderIdBytes);

                if (hash == keyHolderIdHash)
                {
                    filenameKeys.Add(keyHolder.EncryptedAesKey);
                }
            }

            return filenameKeys;
        }

        /// <summary>
        /// Encodes the specified name with the key of the given key holder. A base-4096 encoded result is returned.
        /// </summary>
        /// <param name="keyHolder">The <see cref="IKeyHolder"/> used to encode the name.</param>
        /// <param name="name">Name to encrypt. It should not contain any directory separator (i.e. only file name or directory name).</param>
        /// <returns>Base-4096 encoded string representing the name.</returns>
        public static string EncodeName(IKeyHolder keyHolder, bool allowExcludeFromSync, string name, IEncryptionService encryptionService)
        {
            // Example: a three-byte name gives a record of 1 + 1 + 5 + 3 = 10 bytes before
            // base-4096 encoding.
            var nameBytes = Encoding.UTF8.GetBytes(name);

            var encryptedName = new MemoryStream();

            encryptedName.WriteByte(Tag);

            var keyHolderIdBytes = Encoding.UTF8.GetBytes(keyHolder.Id);
            var keyHolderIdHash = CipherUtils.Mac8(keyHolderIdBytes);
            encryptedName.WriteByte(keyHolderIdHash);

            // The MAC is computed over the plaintext before CryptName runs. This order matters
            // because CryptName shuffles the array it receives in place, so nameBytes is changed
            // afterwards. The same five bytes also seed the IV, so equal names under the same key
            // encrypt to the same text.
            var hmac = CipherUtils.HMACSHA256(nameBytes, keyHolder.EncryptedAesKey.ForHashing);
            var mac = hmac.CopyByteArrayTo(0, MacLength);
            encryptedName.Write(mac, 0, mac.Length);

            var encryptedNameBytes = CryptName(nameBytes, keyHolder.EncryptedAesKey, mac, CryptoStreamMode.Write, encryptionService);
            encryptedName.Write(encryptedNameBytes, 0, encryptedNameBytes.Length);

            var buf = encryptedName.ToArray();
            var res = buf.ToBase4KString();

            // The prefix is added outside the base-4096 text, so DecodeName can strip it before it
            // checks the encoding.
            if (allowExcludeFromSync && ShouldAddExcludeFromSyncPrefix(name))
            {
                res = ExcludeFromSyncPrefix + res;
            }

            return res;
        }

        /// <summary>
        /// Decodes the specified name into a valid UTF-8 encoded string. If decoding is not possible,
        /// it will throw an exception.
        /// </summary>
        /// <param name="name">Encoded name without path. It must not contain any directory separators.</param>
        /// <returns>Decoded UTF-8 encoded name.</returns>
        public static string DecodeName(string name, List<IKeyHolder> keyHolders, IEncryptionService encryptionService)
        {
            // Removing the prefix first leaves only base-4096 characters for the validity check
            // that follows.
            if (name.StartsWith(ExcludeFromSyncPrefix))
            {
                name = name.Substring(ExcludeFromSyncPrefix.Length);
            }

            if (!name.IsBase4KString())
            {
                throw new InvalidEncryptedFilenameException("Filename is not a valid base 4096 encoded string. Filename: " + name);
            }

            var filenameData = name.FromBase4KString();

            if (filenameData[TagOffset] != Tag)
            {
                return FileSystemUtils.DecryptV1Filename(name, keyHolders, encryptionService);
            }

            var keyHolderIdHash = filenameData[KeyHolderIdHashOffset];

            var mac = filenameData.CopyByteArrayTo(MacOffset, MacLength);

            // The ciphertext runs to the end of the record; a record of exactly seven bytes gives
            // an empty name.
            var encryptedName = filenameData.CopyByteArrayTo(CiphertextOffset, filenameData.Length - CiphertextOffset);

            var filenameKeys = GetFilenameKey(keyHolders, keyHolderIdHash);

            if (filenameKeys.Count == 0)
            {
                throw new AccessDeniedException("Can't decrypt filename - no key holders available");
            }

            // Each candidate is checked by recomputing the truncated HMAC over its output. A wrong
            // key gives bytes whose MAC differs, which throws and moves on to the next candidate.
            // The exception filter only swallows failures of candidates other than the last, so
            // the last candidate's CryptographicException reaches the caller. In read mode
            // CryptName copies the ciphertext before changing it, so every attempt starts from the
            // same bytes.
            for (int i = 0; i < filenameKeys.Count; i++)
            {
                try
                {
                    var filenameKey = filenameKeys[i];

                    var nameBytes = CryptName(encryptedName, filenameKey, mac, CryptoStreamMode.Read, encryptionService);

                    var hmac = CipherUtils.HMACSHA256(nameBytes, filenameKey.ForHashing);
                    var newmac = hmac.CopyByteArrayTo(0, MacLength);

                    if (!mac.SequenceEqual(newmac))
                    {
                        throw new CryptographicException("Failed to decrypt name");
                    }

                    return Encoding.UTF8.GetString(nameBytes);
                }
                catch (CryptographicException) when (i < filenameKeys.Count - 1)
                {
                }
            }

            throw new AccessDeniedException("Can't decrypt filename - no key holders available");
        }

        /// <summary>
        /// Results are cached by the encoded path alone. A later call for the same path with a
        /// different key-holder list returns the cached text until the cache is cleared. The lock
        /// covers only dictionary access, so two threads may decode the same path at once, and both
        /// store the result.
        /// </summary>
        public static string DecodePath(string path, List<IKeyHolder> keyHolders, IEncryptionService encryptionService)
        {
            string result = null;

            bool found;

            lock (nameCipherPathCache)
            {
                found = nameCipherPathCache.TryGetValue(path, out result);
            }

            if (!found)
            {
                // Empty segments, such as the one before a leading separator, are kept so that
                // Join restores the separators unchanged. Segments that IsEncryptedFilename
                // rejects pass through as they are, after any extension removed by
                // GetFilenameWithoutBcExtension.
                var splittedPathNames = path.Split(Path.DirectorySeparatorChar);

                for (int i = 0; i < splittedPathNames.Length; i++)
                {
                    if (!String.IsNullOrEmpty(splittedPathNames[i]))
                    {
                        splittedPathNames[i] = FileSystemUtils.GetFilenameWithoutBcExtension(splittedPathNames[i]);

                        if (FileSystemUtils.IsEncryptedFilename(splittedPathNames[i]))
                        {
                            splittedPathNames[i] = DecodeName(splittedPathNames[i], keyHolders, encryptionService);
                        }
                    }
                }

                result = String.Join(Path.DirectorySeparatorChar.ToString(), splittedPathNames);
                lock (nameCipherPathCache)
                {
                    nameCipherPathCache[path] = result;
                }
            }

            return result;
        }

        /// <summary>
        /// Loops forever, emptying all three caches every 16 seconds, so it never returns on its
        /// own and blocks whatever thread calls it. A ThreadAbortException ends it quietly. Any
        /// other exception is traced as a warning and also ends the loop.
        /// </summary>
        public static void ClearNameCache()
        {
            using (var logicalOperation = new TraceLogicalOperationScope("FilenameCipher", "ClearNameCache"))
            {
                try
                {
                    while (true)
                    {
                        nameCipherCacheA.Clear();
                        nameCipherCacheB.Clear();
                        lock (nameCipherPathCache)
                        {
                            nameCipherPathCache.Clear();
                        }

                        Thread.Sleep(16 * 1000);
                    }
                }
                catch (ThreadAbortException)
                {
                }
                catch (Exception e)
                {
                    TraceConfig.Default.TraceWarning(e, 0);
                }
            }
        }

        /// <summary>
        /// Derives the 16-byte IV base for CryptName from the HMAC-SHA256 of the five-byte name
        /// MAC, keyed with the key's hashing material.
        /// </summary>
        private static byte[] EncodeMac(IAesKey keyData, byte[] filenameIVData)
        {
            var filenameIVsha = CipherUtils.HMACSHA256(filenameIVData, keyData.ForHashing);

            var mac = filenameIVsha.CopyByteArrayTo(0, 16);

            return mac;
        }

        /// <summary>
        /// Encryption shuffles the plaintext and AES-CFB encrypts it, using an IV set from
        /// filenameIV and the value Mac64 returns. It then truncates the result, reverses each
        /// 64-byte block, shuffles again, and encrypts once more with that value plus one.
        /// Decryption runs the steps backwards: the plus-one IV, unshuffle, flip, the plain IV,
        /// unshuffle. The output is always as long as the input.
        /// </summary>
        public static byte[] CryptName(byte[] source, IAesKey key, byte[] mac, CryptoStreamMode streamMode, IEncryptionService encryptionService)
        {
            byte[] result;

            var filenameIV = EncodeMac(key, mac);

            var filenameIVmac64 = CipherUtils.Mac64(filenameIV);

            var remaining = source.Length;

            if (streamMode == CryptoStreamMode.Read)
            {
                var aesProvider = encryptionService.GetAesCryptoServiceProvider(key, filenameIV, CipherMode.CFB, PaddingMode.None);

                // The ciphertext is padded with zeros to a whole number of 16-byte blocks because
                // this provider uses no padding. Example: 20 bytes get 12 zero bytes, making 32,
                // and a length of exactly 16 gets a full extra 16. Only the first remaining bytes
                // of the output are kept afterwards.
                byte[] sourceFillup = new byte[16 - (remaining % 16)];

                var source_ = new MemoryStream();
                source_.Write(source, 0, source.Length);
                source_.Write(sourceFillup, 0, sourceFillup.Length);
                source = source_.ToArray();
                source_.Close();

                aesProvider.Iv = CipherUtils.SetIVec(filenameIV, filenameIVmac64 + 1, key.ForEncryption);

                try
                {
                    result = aesProvider.Decrypt(source, MacMode.None);
                }
                catch (CryptographicException)
                {
                    result = aesProvider.Decrypt(source, MacMode.None);
                }

                source = result.CopyByteArrayTo(0, remaining);

                UnshuffleBytes(source);
                // FlipBytes is its own inverse, so applying it again undoes the block reversal
                // made during encryption.
                FlipBytes(source);

                // The same zero fill is reused for the second pass because the length has not
                // changed.
                source_ = new MemoryStream();
                source_.Write(source, 0, source.Length);
                source_.Write(sourceFillup, 0, sourceFillup.Length);
                source = source_.ToArray();
                source_.Close();

                aesProvider.Iv = CipherUtils.SetIVec(filenameIV, filenameIVmac64, key.ForEncryption);

                try
                {
                    result = aesProvider.Decrypt(source, MacMode.None);
                }
                catch (CryptographicException)
                {
                    result = aesProvider.Decrypt(source, MacMode.None);
                }

                source = result.CopyByteArrayTo(0, remaining);

                UnshuffleBytes(source);

                result = source;
            }
            else
            {
                var aesProvider = encryptionService.GetAesCryptoServiceProvider(key, filenameIV, CipherMode.CFB, PaddingMode.Zeros);

                // This changes the caller's array in place, which is why EncodeName computes its
                // MAC beforehand.
                ShuffleBytes(source);

                aesProvider.Iv = CipherUtils.SetIVec(filenameIV, filenameIVmac64, key.ForEncryption);

                try
                {
                    result = aesProvider.Encrypt(source, MacMode.None);
                }
                catch (CryptographicException)
                {
                    result = aesProvider.Encrypt(source, MacMode.None);
                }

                // CFB output is cut back to the name's length, so the stored ciphertext is never
                // longer than the plaintext.
                source = result.CopyByteArrayTo(0, remaining);

                FlipBytes(source);
                ShuffleBytes(source);

                aesProvider.Iv = CipherUtils.SetIVec(filenameIV, filenameIVmac64 + 1, key.ForEncryption);

                try
                {
                    result = aesProvider.Encrypt(source, MacMode.None);
                }
                catch (CryptographicException)
                {
                    result = aesProvider.Encrypt(source, MacMode.None);
                }

                result = result.CopyByteArrayTo(0, remaining);
            }

            return result;
        }

        /// <summary>
        /// Reverses the buffer in consecutive 64-byte blocks, and the last block may be shorter.
        /// Example: 70 bytes become bytes 63 down to 0, followed by bytes 69 down to 64. Applying
        /// it twice restores the input.
        /// </summary>
        public static void FlipBytes(byte[] buf)
        {
            var tmp = new byte[64];
            var bytesRemaining = buf.Length;
            int offset = 0;

            while (bytesRemaining > 0)
            {
                var k = Math.Min(tmp.Length, bytesRemaining);

                for (int i = 0; i < k; i++)
                {
                    tmp[i] = buf[offset + k - (i + 1)];
                }

                CommonUtils.CopyByteArrayTo(tmp, 0, k, buf, offset);

                bytesRemaining -= k;
                offset += k;
            }
        }

        /// <summary>
        /// Works forward in place, replacing each byte with the XOR of itself and all earlier
        /// bytes. Example: [1,2,3] becomes [1,3,0].
        /// </summary>
        public static void ShuffleBytes(byte[] buf)
        {
            for (int i = 0; i < buf.Length - 1; i++)
            {
                buf[i + 1] ^= buf[i];
            }
        }

        /// <summary>
        /// Inverts ShuffleBytes by walking backward, XORing each byte with the still-shuffled byte
        /// before it. Example: [1,3,0] becomes [1,2,3]. Empty and one-byte buffers stay unchanged.
        /// </summary>
        public static void UnshuffleBytes(byte[] buf)
        {
            for (int i = buf.Length - 1; i > 0; --i)
            {
                buf[i] ^= buf[i - 1];
            }
        }

        /// <summary>
        /// True for names ending in .modified and for names starting with the prefix or with a plus
        /// sign followed by it. It is also true when the last extension, compared without regard to
        /// case, is tmp, partial, nopreview or lock, or begins with a tilde. Example: "report.TMP"
        /// and "a.~x1" match, but "a.tmp.bak" does not.
        /// </summary>
        public static bool ShouldAddExcludeFromSyncPrefix(string name)
        {
            var res = false;

            res |= name.EndsWith(".modified");

            // Files which start with ~$ or +~$.
            res |= name.StartsWith(ExcludeFromSyncPrefix);
            res |= name.StartsWith("+" + ExcludeFromSyncPrefix);

            // Files with the following extensions:
            res |= Regex.IsMatch(name, @"\.(~[^.\n]+|tmp|partial|nopreview|lock)$", RegexOptions.IgnoreCase);

            return res;
        }

        public const string ExcludeFromSyncPrefix = "~$";
        public const string ExcludeFromSyncPrefixPlaintext = "~$$";
    }
}
