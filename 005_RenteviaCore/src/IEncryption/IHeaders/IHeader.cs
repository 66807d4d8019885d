/*
 * Contract for the header of an encrypted file. It holds the per-file AES key, the list of that
 * key encrypted for each key holder, the IV, the filename and the cipher settings (block size, key
 * size, mode, padding). It writes itself into the file stream and can report its length and
 * overhead. Key holders are used to unlock it and to test for access, and RawPart exposes the
 * serialized length fields.
 */
using System.IO;
using System.Collections.Generic;
using System.Security.Cryptography;

using Rentevia.Core.IUserManagment;
using Rentevia.Core.IEncryption.IKeys;

namespace Rentevia.Core.IEncryption.IHeaders
{
    public interface IHeader
    {
        /// <summary>
        /// FileKey is typed with the Fenvivia.Common.Cryptography key interface, not the IAesKey
        /// declared in Rentevia.Core.IEncryption.IKeys.
        /// </summary>
        Fenvivia.Common.Cryptography.IAesKey FileKey { get; set; }

        List<IEncryptedAesKeyWithKeyHolderAndType> EncryptedFileKeys { get; set; }

        void AddEncryptedKeys(List<IKeyHolder> toAdd);

        void RemoveEncryptedKeys(List<IEncryptedAesKeyWithKeyHolderAndType> toRemove);

        bool SetKeyHoldersRequired(List<IKeyHolder> keyHolders);

        void SetKeyHolders(List<IKeyHolder> keyHolders);

        byte[] Iv { get; }

        void Write(FileStream stream);

        void Write(FileStream stream, bool resetPosition);

        void SetFileLength(FileStream stream, long length);

        string GetFilename();

        void SetFilename(bool encrypted, string filename, string mac);

        uint GetLength();

        uint GetOverhead();

        void Unlock(List<IKeyHolder> keyHolders);

        bool HasAccess(List<IKeyHolder> keyHolders);

        IRawHeader RawPart { get; set; }

        int GetBlockSize();
        int GetKeySize();
        CipherMode GetMode();
        PaddingMode GetPadding();
    }
}
