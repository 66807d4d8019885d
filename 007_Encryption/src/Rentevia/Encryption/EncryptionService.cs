/*
 * Gives the rest of the program one entry point for key handling, header handling and
 * password-based key derivation, mostly by forwarding to key, header and cache types. Password
 * paths turn a SecureString into UTF-8 bytes and run them through SecRfc2898DeriveBytes with
 * HMACSHA512. The resulting AES key either protects an RSA private key or backs a crypto provider.
 * Key triples are always built in the same order: an encrypted private key, then the public key
 * read from it, then an AES key encrypted under that public key. Header data and crypto providers
 * sit in static caches, which the invalidation methods clear.
 */
using Rentevia.Common.Encrypting;
using Rentevia.Core;
using Rentevia.Core.Exceptions;
using Rentevia.Core.IEncryption;
using Rentevia.Core.IEncryption.IHeaders;
using Rentevia.Core.IEncryption.IKeys;
using Rentevia.Core.IKeyServer;
using Rentevia.Core.IUserManagment;
using Rentevia.Encryption.Headers;
using Rentevia.Encryption.Keys;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Linq;

namespace Rentevia.Encryption
{
    /// <summary>
    /// Holds no instance state; everything it shares lives in static caches and in
    /// CipherParameters.Default, so separate instances see the same data.
    /// </summary>
    public class EncryptionService : IEncryptionService
    {
        public EncryptionService()
        {
        }

        #region keys

        public IEncryptedAesKeyWithKeyHolderAndType CreateEncryptedAesKey(IKeyHolder keyHolder, string type, IAesKey key)
        {
            return new EncryptedAesKeyWithKeyHolderAndType(keyHolder, type, key);
        }

        public IEncryptedAesKey GetEncryptedAesKey(string value)
        {
            // A null serialized value yields null rather than an EncryptedAesKey, so callers must
            // check the result.
            if (value == null)
            {
                return null;
            }
            return new EncryptedAesKey(value);
        }

        public IEncryptedAesKey CreateEncryptedAesKey(IRsaPublicKey publicKey, IAesKey membershipKey)
        {
            // The cast to IRsaKey throws InvalidCastException if the public key object does not
            // also implement IRsaKey; the other RSA provider methods cast the same way.
            return new EncryptedAesKey(new SecRsaCryptoServiceProvider((IRsaKey)publicKey), membershipKey);
        }

        public IAesKey CreateAesKey()
        {
            return Keys.AesKey.Create();
        }

        public ISecAesCryptoServiceProvider GetAesCryptoProvider(IAesKey key)
        {
            return new SecAesCryptoServiceProvider(key);
        }

        public ISecCryptoServiceProvider GetAesCryptoProvider(IAesKey key, byte[] iv)
        {
            var cryptoProvider = new SecAesCryptoServiceProvider(key);
            // The IV is assigned after construction, so the returned provider uses the caller's IV
            // rather than whatever the constructor set.
            cryptoProvider.Iv = iv;
            return cryptoProvider;
        }

        public ISecRsaCryptoServiceProvider GetRsaCryptoProvider(IEncryptedRsaPrivateKey privateKey)
        {
            return new SecRsaCryptoServiceProvider((IRsaKey)privateKey);
        }

        public ISecAesCryptoServiceProvider GetAesCryptoProvider(SecureString passphrase, byte[] salt, int kdfIterations)
        {
            // Uses the same derivation as GetAesKey(passphrase, salt, kdfIterations), so the same
            // passphrase, salt and iteration count always give the same key. That is what lets
            // data protected earlier be decrypted again.
            var key = this.GetAesKey(passphrase, salt, kdfIterations);
            return new SecAesCryptoServiceProvider(key);
        }

        public ISecCryptoServiceProvider GetRsaCryptoProvider(IRsaPublicKey publicKey)
        {
            return new SecRsaCryptoServiceProvider((IRsaKey)publicKey);
        }

        public IEncryptedRsaPrivateKey GetRsaPrivateKey(string value)
        {
            return new EncryptedRsaPrivateKey(value);
        }

        public IRsaPublicKey GetRsaPublicKey(string deserializedRsaPublickey)
        {
            return new RsaPublicKey(deserializedRsaPublickey);
        }

        #endregion keys

        #region header

        public IHeader CreateHeader(IHeader header, bool newFileKey, List<IKeyHolder> keyHolders, IKeyHolder currentUser, IUserService userService, AbstractKeyServer keyServer)
        {
            return Headers.Header.Create(header, newFileKey, keyHolders, currentUser, userService, keyServer);
        }

        public IHeader CreateHeader(IKeyHolder currentUser)
        {
            return Headers.Header.Create(currentUser);
        }

        public IHeader GetHeader(List<IKeyHolder> keyHolders, string path, FileStream stream, long length)
        {
            return Headers.Header.Get(keyHolders, path, stream, length);
        }

        public void AddRawHeaderToCache(string path, IRawHeader rawPart)
        {
            // Header caching goes through the static HeaderCache keyed by path, so entries are
            // shared by every EncryptionService instance until InvalidateCaches removes them.
            HeaderCache.AddRawHeader(path, rawPart);
        }

        public bool CacheTryGetRawHeader(string path, out IRawHeader lengths)
        {
            return HeaderCache.TryGetRawHeader(path, out lengths);
        }

        public IRawHeader CreateRawHeader(FileStream stream)
        {
            return new RawHeader(stream);
        }

        public uint GetOverhead(IRawHeader lengths)
        {
            return Headers.Header.GetOverhead(lengths);
        }

        public int GetMinHeaderLength()
        {
            // This is a fixed 4096 bytes and does not follow CipherParameters.Default.
            return 4096;
        }

        #endregion header

        public IAesKey GetAesKey(byte[] keyBytes)
        {
            return new AesKey(keyBytes);
        }

        public IAesKey GetAesKey(SecureString passphrase, byte[] salt, int kdfIterations)
        {
            #region #securePasswordViableDebugCode
            if (passphrase != null)
            {
                var length = passphrase.Length;
            }
            #endregion

            // The passphrase leaves the SecureString here as a managed string and is then encoded
            // as UTF-8 for the derivation.
            var passwordString = SecureStringUtils.SecureStringToString(passphrase);

            var passwordBytes = Encoding.UTF8.GetBytes(passwordString);

            using (var hmacsha512 = new HMACSHA512())
            {
                var rfc2898DeriveBytes = new SecRfc2898DeriveBytes(hmacsha512, passwordBytes, salt, kdfIterations);
                // Asks for twice AesKey.DefaultKeyLength bytes, which is the same length
                // EncryptKeyTripple requires of an imported AES key.
                var encryptionKey = rfc2898DeriveBytes.GetBytes(2 * AesKey.DefaultKeyLength);
                return new AesKey(encryptionKey);
            }
        }

        public ISecAesCryptoServiceProvider GetAesCryptoServiceProvider(IAesKey key, byte[] ivec, CipherMode cipherMode, PaddingMode paddingMode)
        {
            var cryptoProvider = new SecAesCryptoServiceProvider(key, cipherMode, paddingMode);
            cryptoProvider.Iv = ivec;
            return cryptoProvider;
        }

        public IKeyTripple CreateKeys(IAesKey aesKey)
        {
            ISecAesCryptoServiceProvider cryptoProvider = this.GetAesCryptoProvider(aesKey);
            // Unlike the password overload, here the private key is protected by the supplied AES
            // key.
            return Create(cryptoProvider);
        }

        public string GetPasswordHash(SecureString passphrase, string email)
        {
            var passwordString = SecureStringUtils.SecureStringToString(passphrase);
            var passwordBytes = Encoding.UTF8.GetBytes(passwordString);

            // The salt is a resolved fixed prefix followed by the email. Because of this, one
            // password hashes differently for different emails, and changing the email changes the
            // hash.
            var salt = Encoding.UTF8.GetBytes(ResourceStrings.ResolveString(-1103129386) + email);
            using (var hmacsha512 = new HMACSHA512())
            {
                var rfc2898DeriveBytes = new SecRfc2898DeriveBytes(hmacsha512, passwordBytes, salt, 5000);
                // The iteration count is fixed at 5000 and 2 * 24 = 48 bytes are derived; Base64
                // of 48 bytes is exactly 64 characters.
                var encryptionKey = rfc2898DeriveBytes.GetBytes(2 * 24);
                var data = Convert.ToBase64String(encryptionKey);
                return data;
            }
        }

        public void SetDefaultHeaderValues(int keySize, int blockSize)
        {
            // Default is a static field of struct type, so these assignments change the stored
            // value in place and every later read of CipherParameters.Default sees them. Copies
            // taken earlier keep the old sizes.
            CipherParameters.Default.KeySize = keySize;
            CipherParameters.Default.BlockSize = blockSize;
        }

        public void InvalidateCaches()
        {
            // Drops every cached header and the cached AES and RSA providers; the overload below
            // drops only one path's header.
            HeaderCache.Invalidate();
            SecAesCryptoServiceProvider.InvalidateCache();
            SecRsaCryptoServiceProvider.InvalidateCache();
        }

        public void InvalidateCaches(string physicalPath)
        {
            HeaderCache.InvalidateHeader(physicalPath);
        }

        public string GenerateMasterKey(SecureString password, CancellationToken token)
        {
            // A fresh 24-byte random salt and 100000 iterations are used. Both are written into
            // the output, because the encrypted private key can only be unlocked by re-deriving
            // the same AES key from the password with them.
            var salt = CipherUtils.GetRandomBytes(24);
            var iterations = 100000;

            var tripple = this.CreateKeys(password, salt, iterations);
            // Newtonsoft writes the byte[] salt as a Base64 string, and the anonymous type's
            // property names become the JSON keys.
            var data = JsonConvert.SerializeObject(new
            {
                privatekey = tripple.EncryptedPrivateKey.Value,
                publickey = tripple.PublicKey.AsString(),
                aeskey = tripple.EncryptedAesKey.Value,
                iterations,
                salt
            });

            var returnValue = new StringBuilder(ResourceStrings.ResolveString(-1103129556));
            returnValue.AppendLine();
            // The JSON is UTF-8 encoded, then Base64 encoded and wrapped to 64-character lines,
            // then enclosed between two resolved marker strings.
            returnValue.AppendLine(SpliceText(Convert.ToBase64String(Encoding.UTF8.GetBytes(data)), 64));
            returnValue.Append(ResourceStrings.ResolveString(-1103129584));

            return returnValue.ToString();
        }

        public IKeyTripple EncryptKeyTripple(SecureString password, byte[] salt, int kdfIterations, string privateKeyPem, string encodedAesKey)
        {
            // Only the start and end of the text are checked here; LoadPrivateKeyPem parses the
            // body.
            if (!privateKeyPem.StartsWith(ResourceStrings.ResolveString(-1103129478)) || !privateKeyPem.EndsWith(ResourceStrings.ResolveString(-1103129184)))
            {
                throw new InvalidPemFormatException();
            }

            var csp = new RSACryptoServiceProvider();
            csp.LoadPrivateKeyPem(privateKeyPem);
            // Any RSA key other than 4096 bits is rejected before any AES work begins.
            if (csp.KeySize != 4096)
            {
                throw new RsaKeySizeException(csp.KeySize, 4096);
            }

            int aesKeySize = Encryption.Keys.AesKey.DefaultKeyLength * 2;

            byte[] aesKeyBytes;
            // Any decode failure is reported as AesKeyNotBase64Encoded, whatever exception Convert
            // raised.
            try
            {
                aesKeyBytes = Convert.FromBase64String(encodedAesKey);
            }
            catch (Exception)
            {
                throw new AesKeyNotBase64Encoded();
            }

            // A key that decodes but has the wrong byte count raises AesKeySizeException with the
            // actual and expected lengths.
            if (aesKeyBytes.Length != aesKeySize)
            {
                throw new AesKeySizeException(aesKeyBytes.Length, aesKeySize);
            }

            var cryptoProvider = this.GetAesCryptoProvider(password, salt, kdfIterations);

            // The private key, including the private parameters from ExportParameters(true), is
            // encrypted with the password-derived AES provider.
            var result = new KeyTriple
            {
                EncryptedPrivateKey = new EncryptedRsaPrivateKey(cryptoProvider, csp.ExportParameters(true))
            };
            // The public key is read back from the encrypted private key, and it must be set
            // before the next line encrypts the imported AES key under it.
            result.PublicKey = result.EncryptedPrivateKey.GetPublicKey();
            result.EncryptedAesKey = new EncryptedAesKey(new SecRsaCryptoServiceProvider(result.PublicKey), aesKeyBytes);

            return result;
        }

        public IKeyTripple CreateKeys(SecureString password, byte[] salt, int kdfIterations)
        {
            ISecAesCryptoServiceProvider cryptoProvider = this.GetAesCryptoProvider(password, salt, kdfIterations);
            return Create(cryptoProvider);
        }

        private IKeyTripple Create(ISecAesCryptoServiceProvider cryptoProvider)
        {
            // Generates a new RSA key encrypted by cryptoProvider, reads its public key, and then
            // creates a new AES key encrypted with that public key. The AES step reads PublicKey,
            // so it has to come last.
            IKeyTripple tripple = new KeyTriple
            {
                EncryptedPrivateKey = EncryptedRsaPrivateKey.Create(cryptoProvider)
            };
            tripple.PublicKey = tripple.EncryptedPrivateKey.GetPublicKey();
            tripple.EncryptedAesKey = EncryptedAesKey.Create(new SecRsaCryptoServiceProvider(tripple.PublicKey));

            return tripple;
        }

        public static string SpliceText(string text, int lineLength)
        {
            // Builds a regular expression from two resolved strings around lineLength and replaces
            // each match with a resolved string followed by Environment.NewLine; GenerateMasterKey
            // calls it with 64.
            return Regex.Replace(text, ResourceStrings.ResolveString(-1103129204) + lineLength + ResourceStrings.ResolveString(-1103129194), ResourceStrings.ResolveString(-1103129191) + Environment.NewLine);
        }
    }
}
