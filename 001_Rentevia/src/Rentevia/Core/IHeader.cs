/*
 * A file's encryption header. It carries the file key, the list of per-holder encrypted file keys,
 * an IV and the raw length part, and it reads or writes itself on a FileStream. Key holders go in
 * through SetKeyHolders, and SetKeyHoldersRequired returns a bool for the same inputs. Unlock and
 * HasAccess both take a user.
 */
using Fenvivia.Common;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.IO;
using System.Collections.Generic;

namespace Rentevia.Core
{
    public interface IHeader : ICopyable
    {
        IAesKey FileKey { get; set; }
        List<IEncryptedAesKeyWithKeyHolderAndType> EncryptedFileKeys { get; set; }
        byte[] Iv { get; }
        IRawHeader RawPart { get; set; }

        bool SetKeyHoldersRequired(List<IKeyHolder> keyHolders, IUser user);
        void SetKeyHolders(List<IKeyHolder> keyHolders, IUser user);

        void Write(FileStream stream);
        void SetFileLength(FileStream stream, long length);
        string GetFilename();
        bool IsFilenameEncrypted();
        /// <summary>
        /// The mac parameter defaults to null, so callers setting a filename may omit it.
        /// </summary>
        void SetFilename(bool encrypted, string filename, string mac = null);
        uint GetLength();
        /// <summary>
        /// The encrypted data behind the header that the stream holds now.
        /// </summary>
        byte[] GetContentCipher(FileStream stream);
        /// <summary>
        /// SetRandomPadding takes a minimum length, while SetPadding takes an exact one.
        /// </summary>
        void SetRandomPadding(int minLength);
        void SetPadding(int length);
        /// <summary>
        /// Writes the header, then the encrypted data and its padding behind it.
        /// </summary>
        void WriteWithContentCipher(FileStream stream, byte[] contentCipher, byte[] padding);
        uint GetOverhead();
        bool AreOverlappingBytesSupported();
        void Unlock(IUser user);
        bool HasAccess(IUser user);
        int GetBlockSize();
        int GetKeySize();
        CipherMode GetMode();
        PaddingMode GetPadding();
    }
}
