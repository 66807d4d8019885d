/*
 * Decodes file names stored in an older encrypted format: a Base4K string that decodes to a tag
 * byte, a one-byte key holder hash, a short IV and AES ciphertext. The hash selects candidate
 * filename keys. Each key is tried in turn, with an IV stretched from the stored one, until one
 * decrypts.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using Rentevia.Core;
using Rentevia.Core.IUserManagment;
using Rentevia.Common;
using Rentevia.Common.Encrypting;
using Rentevia.Common.Tracing;
using Rentevia.Common.Extensions;
using Rentevia.Core.Exceptions;
using Rentevia.Core.IEncryption;
using Rentevia.Core.IEncryption.IKeys;

namespace Rentevia.FileSystem.Legacy {
    internal static class FilenameCipherLegacy {

        #region Constants

        public const int TagOffset = 0;
        public const byte Tag = 49;

        /// <summary>
        /// Layout: byte 0 is the tag, byte 1 the key holder hash, bytes 2-5 the IV (16 / 4 = 4
        /// bytes), and the ciphertext runs from byte 6 to the end, so a 30-byte decoded name
        /// carries 24 ciphertext bytes.
        /// </summary>
        public const int KeyHolderIdHashOffset = TagOffset + sizeof(byte);
        public const int IvOffset = KeyHolderIdHashOffset + sizeof(byte);
        public const int IvLength = 16 / 4;
        public const int CiphertextOffset = IvOffset + IvLength;

        #endregion

        #region Internal methods

        public static string DecodeName(string name, List<IKeyHolder> keyHolders, IEncryptionService encryptionService) {
            if (!name.IsBase4KString()) {
                throw new InvalidEncryptedFilenameException("No Base4K encoded string: " + name);
            }

            var encryptedName = name.FromBase4KString();
            if (encryptedName[0] != Tag) {
                throw new InvalidEncryptedFilenameException("Invalid tag: " + name);
            }

            var keyIdHash = encryptedName[KeyHolderIdHashOffset];
            var iv = CommonUtils.CopyByteArrayTo(encryptedName, IvOffset, IvLength);
            var ciphertext = CommonUtils.CopyByteArrayTo(encryptedName, CiphertextOffset, encryptedName.Length - CiphertextOffset);

            var aesKeys = FilenameCipher.GetFilenameKey(keyHolders, keyIdHash);
            if (aesKeys.Count == 0) {
                throw new AccessDeniedException("No key for filename decryption");
            }

            // A failing key is only traced as a warning. The exception from the last candidate is
            // rethrown, so the caller sees the final decryption error rather than
            // AccessDeniedException.
            for (int i = 0; i < aesKeys.Count; i++) {
                try {
                    var aesKey = aesKeys[i];
                    var csp = encryptionService.GetAesCryptoProvider(aesKey);
                    // The IV is set per key because the stretched IV depends on that key's hashing
                    // value.
                    csp.Iv = GetStretchedIv(aesKey, iv);
                    var plaintext = csp.Decrypt(ciphertext, MacMode.Compare); // may throw exception
                    return Encoding.UTF8.GetString(plaintext);
                } catch (Exception ex) {
                    TraceConfig.Default.TraceWarning(ex, 0);
                    if (i == aesKeys.Count - 1) {
                        // file can't be decrypted, probably because of missing key
                        throw;
                    }
                }
            }

            throw new AccessDeniedException("No key for filename decryption");
        }

        #endregion

        #region Private & protected methods

        /// <summary>
        /// Expands the 4-byte stored IV to 16 bytes (128 / 8) by taking the first 16 bytes of
        /// CipherUtils.HMACSHA256 over the stored IV and the key's ForHashing value.
        /// </summary>
        private static byte[] GetStretchedIv(IAesKey aesKey, byte[] iv) {
            var h = CipherUtils.HMACSHA256(iv, aesKey.ForHashing);
            var ciphertext = CommonUtils.CopyByteArrayTo(h, 0, 128 / 8);
            return ciphertext;
        }

        #endregion
    }
}
