using Rentevia.Core.Annotations;
using Rentevia.Core.Encryption;
using Rentevia.Core.Encryption.Crypto;
using Rentevia.Core.Encryption.Keys;
using Rentevia.Core.Http;
using Rentevia.Core.IEncryption.IKeys;
using Rentevia.Core.States;
using Rentevia.Core.Storage;
using Rentevia.Core.UserManagement;
using Rentevia.Resources;
using Newtonsoft.Json;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.Encoders;
using Fenvivia.Common;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Cryptography.Interfaces;
using Fenvivia.Common.DI;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Server;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Rentevia.Core
{
    /// <summary>
    /// This service provides all encryption functions we need. This includes low level encryption and the algorithms used to encrypt data.
    /// Also we have functions to check paths and/or the service store (cache).
    /// </summary>
    public interface IEncryptionService
    {
        #region AES Key

        /// <summary>
        /// Each call yields a fresh random file key; use GetAesKey to rebuild a known key from its
        /// bytes.
        /// </summary>
        IAesKey CreateAesKey();
        IAesKey GetAesKey(byte[] keyBytes);
        /// <summary>
        /// Derives the key from a passphrase, so the same passphrase, salt and iteration count must
        /// be passed again to get the same key back.
        /// </summary>
        IAesKey GetAesKey(string passphrase, byte[] salt, int kdfIterations);

        #endregion

        #region EncryptedAesKey
        /// <summary>
        /// Wraps the given key for one RSA public key holder; the variants below wrap with a
        /// provider or another AES key instead.
        /// </summary>
        IEncryptedAesKey CreateEncryptedAesKey(IRsaPublicKey publicKey, IAesKey key);
        IEncryptedAesKey CreateEncryptedAesKey(ISecCryptoServiceProvider crypto);
        IEncryptedAesKey CreateEncryptedAesKey(ISecCryptoServiceProvider crypto, IAesKey key);
        IEncryptedAesKey CreateEncryptedAesKey(IAesKey encryptionKey, IAesKey key);
        #endregion

        #region Header 
        /// <summary>
        /// Creates the header
        /// </summary>
        /// <param name="user">logged user</param>
        /// <param name="header">current header; will be used as template if not null</param>
        /// <param name="newFileKey">if true a new file key will be generated for the header</param>
        IHeader CreateHeader(IUser user, IHeader header, bool newFileKey);

        /// <summary>
        /// Returns a FileHeader object of the given file
        /// This function will cache the header.
        /// </summary>
        /// <returns>returns a header object or null if an exception occurs</returns>
        IHeader GetHeader(string path, FileStream stream);

        /// <summary>
        /// Creates a new file header for the exiting user
        /// With this function it is guaranteed that the aes key is longer than 32 bytes because a new key is generated
        /// </summary>
        /// <param name="user">username header to be used</param>
        /// <returns>A new file header with uuid</returns>
        IHeader CreateHeader(IUser user);

        /// <summary>
        /// Decodes a given name encoded with BASE64
        /// </summary>
        /// <param name="name">encoded file name</param>
        /// <param name="user">logged user</param>
        string DecodeName(string name, IUser user);

        /// <summary>
        /// Encodes a given name using BASE64
        /// </summary>
        /// <param name="name">file name to encode</param>
        /// <param name="user">logged user</param>
        /// <param name="header">current header</param>
        string EncodeName(string name, IUser user, IHeader header);
        #endregion

        #region Tools
        /// <summary>
        /// Checks a string if it is encrypted (only the format - not the validity)
        /// </summary>
        /// <param name="s">encrypted string</param>
        /// <returns>True if first characters are same then the payload</returns>
        bool IsEncryptedString(string s);
        #endregion

        /// <summary>
        /// Parses the serialized form of an encrypted AES key as stored in headers and key holders.
        /// </summary>
        IEncryptedAesKey GetEncryptedAesKey(string value);

        /// <summary>
        /// Parses the serialized private key; it stays encrypted until its owner unlocks it.
        /// </summary>
        IEncryptedRsaPrivateKey GetRsaPrivateKey(string value);
        IRsaPublicKey GetRsaPublicKey(string deserializedRsaPublickey);
        #region Provider
        /// <summary>
        /// Cipher mode and padding here must match the values the header reports, or decryption of
        /// existing files fails.
        /// </summary>
        ISecAesCryptoServiceProvider GetAesCryptoProvider(IAesKey key, byte[] ivec, CipherMode cipherMode,
            PaddingMode paddingMode);
        ISecRsaCryptoServiceProvider GetRsaCryptoProvider(IRsaPrivateKey privateKey);
        ISecAesCryptoServiceProvider GetAesCryptoProvider(IAesKey key);
        ISecAesCryptoServiceProvider GetAesCryptoProvider(IAesKey key, byte[] iv);
        /// <summary>
        /// Builds the provider directly from a passphrase; salt and iteration count follow the same
        /// rule as GetAesKey.
        /// </summary>
        ISecAesCryptoServiceProvider GetAesCryptoProvider(string passphrase, byte[] salt, int kdfIterations);

        #endregion

        #region Hash

        /// <summary>
        /// State: Used by Login
        /// </summary>
        string GetPasswordHash(string password, string email);

        /// <summary>
        /// State: Used by Starter to initialize ProtectionService
        /// </summary>
        byte[] CreateProtectionSalt();

        /// <summary>
        /// State: Used by ProtectionService, after GetSalt was called
        /// </summary>
        string GetProtectionHash(string password, byte[] salt, int kdfIterations);

        #endregion

        #region Keys

        /// <summary>
        /// Derives keys from the password; pass the token so a long key derivation can be
        /// cancelled.
        /// </summary>
        KeyTuple CreateKeys(string password, byte[] salt, int kdfIterations, CancellationToken cancellationToken);
        KeyTuple CreateKeys(IAesKey aesKey, CancellationToken cancellationToken);

        /// <summary>
        /// Changing these values affects headers created afterwards, not headers already written to
        /// files.
        /// </summary>
        void SetDefaultHeaderValues(int keySize, int blockSize);

        /// <summary>
        /// If any set of user keys updates, call this method.
        /// Handles the cache invalidation of all existing rentevia headers.
        /// Call this after EVERY successful passphrase change
        /// </summary>
        void InvalidateHeaderCaches();
        /// <summary>
        /// Faster version if path is known, call this after EVERY successful passphrase change, which affects a file under the given path
        /// </summary>
        void InvalidateHeaderCaches(string physicalPath);
        #endregion

        #region Header        
        /// <summary>
        /// Used for creating volumes. Checks cache for min header. If header not found calls GetRawHeader from FileHeader for min value.
        /// </summary>
        int GetMinHeaderLength();

        /// <summary>
        /// Reads only the raw, not yet unlocked part of the header from the stream.
        /// </summary>
        IRawHeader CreateRawHeader(FileStream stream);

        /// <summary>
        /// Calculates the potential overhead of the given RawHeader.
        /// </summary>
        /// <param name="lengths">reference to current raw header</param>
        /// <returns>maximum overhead in bytes</returns>
        uint GetOverhead(IRawHeader lengths);
        #endregion
        /// <summary>
        /// Called during login/signup to support a passphrase of unlimited length and offline access, which means no network delay
        /// The server has no way of testing the password, only knows hash of encryption and a wrapped (encrypted) version of the aes key.
        /// The only non-supported use case for offline (with respect to the current key server protocol) account creation, 
        /// is logging in an existing user from a new device for the first time, because the server needs to supply the salt and the kdf iterations.
        /// The server does not have to know the actual password of the user, as this function provides the wrapping key used for wrapping/unwrapping
        /// the aes key.        
        /// Of course, we can also use the server to do the computation, but then the password travels over the wire. This function closes this security hole.
        /// Replaces the centralized server functionality.
        /// </summary>
        /// <returns>The decrypted platform and the wrapping key to be used for offline signup/login hashing.</returns>
        KeyTuple CreateKeys(string password, byte[] salt, int kdfIterations, string privateKeyPem);
        /// <summary>
        /// Picks one key holder of the user that matches one of the encrypted file keys.
        /// </summary>
        IKeyHolder GetSingleKeyHolder(IUser user, List<IEncryptedAesKeyWithKeyHolderAndType> encryptedFileKeys);
        /// <summary>
        /// Same selection as above, but over key holders already resolved.
        /// </summary>
        IKeyHolder GetSingleKeyHolder(IUser user, List<IKeyHolder> keyHolders);
    }
}
