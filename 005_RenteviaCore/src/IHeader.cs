using Fenvivia.Common;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Cryptography.Interfaces;
using Fenvivia.Common.IO;
using System.Collections.Generic;

namespace Rentevia.Core
{
    /// <summary>
    /// Holds the file key, its encrypted copies per key holder, and the raw header bytes of one
    /// encrypted file.
    /// </summary>
    public interface IHeader : ICopyable
    {
        /// <summary>
        /// Only set after Unlock or CreateHeader; a locked header read from disk has no usable file
        /// key.
        /// </summary>
        IAesKey FileKey { get; set; }
        List<IEncryptedAesKeyWithKeyHolderAndType> EncryptedFileKeys { get; set; }

        byte[] Iv { get; }

        IRawHeader RawPart { get; set; }

        /// <summary>
        /// Internally, this method calls <see cref="IKeyHolder.Unlock(IAesKey)" /> for each <see cref="IKeyHolder" /> in the provided <param name="keyHolders" />.
        /// Note that this list should probably contain two <see cref="IKeyHolder"/>s for a shared folder - one for the actual sharing, and another for things like
        /// Bulk Revoke / Restore.
        /// </summary>
        /// <param name="keyHolders">A <see cref="List{IKeyHolder}"/> to set the <see cref="KeyHolders"/> to.</param>
        /// <param name="user">The <see cref="IUser"/> for whom the <see cref="FileKey"/> should be encrypted, used to determine
        /// the correct <see cref="IKeyHolderType"/>s.</param>
        /// <returns>A <see cref="bool"/> indicating whether it would have been required to create new encrypted file
        /// keys for every one of the given <see cref="IKeyHolder"/>s.</returns>
        bool SetKeyHoldersRequired(List<IKeyHolder> keyHolders, IUser user);

        /// <summary>
        /// Sets the key holders unconditionally; use SetKeyHoldersRequired first to learn whether
        /// new encrypted file keys would be needed.
        /// </summary>
        void SetKeyHolders(List<IKeyHolder> keyHolders, IUser user);

        /// <summary>
        /// Re-writes the header for an existing file.
        /// </summary>
        /// <param name="stream">the target stream</param>
        void Write(FileStream stream);

        /// <summary>
        /// Sets the file length of a file, given an existing header and stream.
        /// </summary>
        /// <param name="stream">the stream of an existing cryptofile</param>
        /// <param name="length">sets a file length in the given cryptofiles header</param>
        void SetFileLength(FileStream stream, long length);

        /// <summary>
        /// Unlocks a non-encrypting header and returns the square name.
        /// </summary>
        /// <returns>returns filename of given streams file header</returns>
        string GetFilename();

        /// <summary>
        /// Tells whether the name must go through DecodeName before it can be shown.
        /// </summary>
        bool IsFilenameEncrypted();

        /// <summary>
        /// Adds the filename encryption part to the given header and takes care of flags, encrypted filename and its mac.
        /// </summary>
        /// <param name="encrypted">true if encrypted name part is set to empty byte array</param>
        /// <param name="filename">plaintext filename</param>
        /// <param name="mac">HMAC of encrypted filename</param>
        void SetFilename(bool encrypted, string filename, string mac);

        /// <summary>
        /// Total length of the header. 
        /// </summary>
        /// <returns>length of this header.</returns>
        uint GetLength();

        /// <summary>
        /// Retrieves the maximum overhead of the cryptoframework after the header of a file (total header length - core header length + cipher padding length).
        /// </summary>
        /// <returns>returns tail overhead</returns>
        uint GetOverhead();

        /// <summary>
        /// Returns wether system has enough memory. If it has, the file can be opened in high performance mode.
        /// Used Encryptors CryptBuffer field.
        /// </summary>
        bool AreOverlappingBytesSupported();

        /// <summary>
        /// Unlocks the file key for this given header, so it is possible to decrypt it now.
        /// </summary>
        /// <param name="user">holds the private rsa key for accessing the file key and the file name</param>
        void Unlock(IUser user);

        /// <summary>
        /// Returns true if the given user has access to this file, i.e. if one of encrypted aes keys is encrypted with a key the given user has access to.
        /// </summary>
        bool HasAccess(IUser user);

        /// <summary>
        /// Block size, key size, mode and padding come from the header, so each file keeps the
        /// cipher settings it was written with.
        /// </summary>
        int GetBlockSize();

        int GetKeySize();

        CipherMode GetMode();

        PaddingMode GetPadding();
    }
}
