/*
 * Gathers the cryptographic operations that other parts call: making and wrapping AES keys,
 * building and reading file headers, encoding names, deriving hashes and creating crypto
 * providers. A key from CreateAesKey or GetAesKey goes into a CreateEncryptedAesKey overload, and
 * the wrapping side is an RSA public key, a crypto provider or another AES key. Headers come from
 * CreateHeader for a user or from GetHeader on an open stream. CreateRawHeader, GetOverhead and
 * GetMinHeaderLength work on the length part.
 */
using Rentevia.Core.Encryption;
using Rentevia.Core.IEncryption.IKeys;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Cryptography.Interfaces;
using Fenvivia.Common.IO;
using System.Collections.Generic;
using System.Threading;

namespace Rentevia.Core
{
    public interface IEncryptionService
    {
        IAesKey CreateAesKey();
        IAesKey GetAesKey(byte[] keyBytes);
        /// <summary>
        /// The passphrase form takes a salt and a KDF iteration count, the same three inputs as the
        /// passphrase-based GetAesCryptoProvider overload.
        /// </summary>
        IAesKey GetAesKey(string passphrase, byte[] salt, int kdfIterations);

        IEncryptedAesKey CreateEncryptedAesKey(IRsaPublicKey publicKey, IAesKey key);
        IEncryptedAesKey CreateEncryptedAesKey(ISecCryptoServiceProvider crypto);
        IEncryptedAesKey CreateEncryptedAesKey(ISecCryptoServiceProvider crypto, IAesKey key);
        IEncryptedAesKey CreateEncryptedAesKey(IAesKey encryptionKey, IAesKey key);

        /// <summary>
        /// Takes an existing header and a newFileKey flag, unlike the overload below that takes
        /// only the user.
        /// </summary>
        IHeader CreateHeader(IUser user, IHeader header, bool newFileKey);
        IHeader GetHeader(string path, FileStream stream);
        IHeader CreateHeader(IUser user);

        string DecodeName(string name, IUser user);
        string EncodeName(string name, IUser user, IHeader header);
        bool IsEncryptedString(string s);

        IEncryptedAesKey GetEncryptedAesKey(string value);
        IEncryptedRsaPrivateKey GetRsaPrivateKey(string value);
        IRsaPublicKey GetRsaPublicKey(string deserializedRsaPublickey);

        /// <summary>
        /// Four provider overloads: key only, key with IV, key with IV plus explicit cipher and
        /// padding modes, or passphrase with salt and iterations.
        /// </summary>
        ISecAesCryptoServiceProvider GetAesCryptoProvider(IAesKey key, byte[] ivec, CipherMode cipherMode, PaddingMode paddingMode);
        ISecRsaCryptoServiceProvider GetRsaCryptoProvider(IRsaPrivateKey privateKey);
        ISecAesCryptoServiceProvider GetAesCryptoProvider(IAesKey key);
        ISecAesCryptoServiceProvider GetAesCryptoProvider(IAesKey key, byte[] iv);
        ISecAesCryptoServiceProvider GetAesCryptoProvider(string passphrase, byte[] salt, int kdfIterations);

        byte[] CreateProtectionSalt();
        /// <summary>
        /// Takes a salt byte array of the kind CreateProtectionSalt returns, while GetPasswordHash
        /// takes an email instead.
        /// </summary>
        string GetProtectionHash(string password, byte[] salt, int kdfIterations);
        /// <summary>
        /// The hash of the password that the key server keeps; it depends on the email too.
        /// </summary>
        string GetPasswordHash(string password, string email);

        KeyTuple CreateKeys(IAesKey aesKey, CancellationToken cancellationToken);

        void SetDefaultHeaderValues(int keySize, int blockSize);
        void InvalidateHeaderCaches();
        void InvalidateHeaderCaches(string physicalPath);
        int GetMinHeaderLength();
        IRawHeader CreateRawHeader(FileStream stream);
        /// <summary>
        /// Takes a raw header's length values, whereas IHeader has its own parameterless
        /// GetOverhead.
        /// </summary>
        uint GetOverhead(IRawHeader lengths);
        /// <summary>
        /// The two overloads differ only in list type: encrypted file keys tagged with holder ids,
        /// or key holders.
        /// </summary>
        IKeyHolder GetSingleKeyHolder(IUser user, List<IEncryptedAesKeyWithKeyHolderAndType> encryptedFileKeys);
        IKeyHolder GetSingleKeyHolder(IUser user, List<IKeyHolder> keyHolders);

        bool IsEncryptedFilename(string filename);
        bool IsEncryptedParent(string newPath);
    }
}
