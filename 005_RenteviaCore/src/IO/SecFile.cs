/*
 * Provides a file handle that, when the path carries the Rentevia extension, keeps a header at the
 * start of the file and stores the content after it in fixed-size blocks, each encrypted on its
 * own; paths without the extension are read and written directly. The constructor opens the stream
 * and either creates and writes a new header or reads the existing one. ReadFile, WriteFile and
 * SetEndOfFile turn logical offsets into whole blocks placed after the header. Static state shared
 * by all instances links handles on the same path: OpenFiles, guarded by Lock, lets a new open
 * close colliding handles and lets a header change reach the other handles. ModifiedFiles and
 * ModifiedFileBlocks record files grown past their written content, so those blocks read as zeros
 * until CloseFile writes them out.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Rentevia.Core.Annotations;
using Rentevia.Core.Helper;
using Rentevia.Core.UserManagement.Domain;
using Rentevia.Encryption;
using Rentevia.Encryption.Headers;
using Fenvivia.Common;
using Fenvivia.Common.Cache;
using Fenvivia.Common.Collections;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Serialization;
using File = Fenvivia.Common.IO.File;
using FileAccess = Fenvivia.Common.IO.FileAccess;
using FileAttributes = Fenvivia.Common.IO.FileAttributes;
using FileFlags = Fenvivia.Common.IO.FileFlags;
using FileMode = Fenvivia.Common.IO.FileMode;
using FileShare = Fenvivia.Common.IO.FileShare;
using FileStream = Fenvivia.Common.IO.FileStream;
using FileSystemRights = Fenvivia.Common.IO.FileSystemRights;
using MemoryStream = Fenvivia.Common.IO.MemoryStream;
using Path = Fenvivia.Common.IO.Path;
using SeekOrigin = Fenvivia.Common.IO.SeekOrigin;

namespace Rentevia.Core.IO
{
    /// <summary>
    /// Each instance is bound to the path in FullPath, and its Stream, Header and path can change
    /// when it is renamed, moved or crypted. An instance joins OpenFiles once construction succeeds
    /// and leaves it through CloseFile, which Dispose calls.
    /// </summary>
    public sealed class SecFile : SecItem
    {
        /// <summary>
        /// 4194304 is 1 &lt;&lt; 22 bytes (4 MiB). It caps the chunk size when CloseFile writes out
        /// unwritten regions and sets the copy buffer size in Crypt.
        /// </summary>
        private const int MaxBufferSize = 4194304;
        /// <summary>
        /// Guards OpenFiles for all instances. FlushCryptoStreamChanges also holds it while it
        /// walks the list, so no other thread can change the list during that walk.
        /// </summary>
        private static readonly object Lock = new object();
        /// <summary>
        /// Holds instances whose constructor finished. OpenFile uses it to find and close other
        /// handles on the same path, and FlushCryptoStreamChanges uses it to share a changed header
        /// with them.
        /// </summary>
        private static readonly List<SecFile> OpenFiles = new List<SecFile>();
        public FileFlags Flags;
        public FileAttributes Attributes;
        public FileSystemRights Rights;
        public FileShare Share;
        public FileStream Stream;
        /// <summary>
        /// CloseFile sets CanBeClosed to false and IsClosed to true. Nothing else in this class
        /// writes either field.
        /// </summary>
        public bool CanBeClosed;
        public bool IsClosed;
        /// <summary>
        /// Maps a full path to the logical length of an encrypted file that SetEndOfFile has grown.
        /// The lock on this dictionary also guards ModifiedFileBlocks, so both are read and changed
        /// together.
        /// </summary>
        private static readonly Dictionary<string, long> ModifiedFiles = new Dictionary<string, long>();
        /// <summary>
        /// Keeps one bit per block for each path in ModifiedFiles. A set bit means real ciphertext
        /// has been written for that block. A clear bit means the block exists only because the
        /// file was extended, so DecryptBlock returns zeros for it.
        /// </summary>
        private static readonly Dictionary<string, BitArray> ModifiedFileBlocks = new Dictionary<string, BitArray>();
        /// <summary>
        /// Key of the single decrypted block held in _ReadingCacheBuffer. The key combines the
        /// block number with the stream length, so any resize makes the next lookup miss. Both
        /// fields are guarded by _lock.
        /// </summary>
        private CacheKey _ReadCachedDataBlockIndex;
        private byte[] _ReadingCacheBuffer;

        #region ctors/init

        /// <summary>
        /// Opens with no flags and Normal attributes, then continues to the main constructor.
        /// </summary>
        public SecFile(string path, FileMode mode, FileSystemRights rights, FileShare share, RenteviaCore core) : this(path, mode, rights, share, 0, FileAttributes.Normal, core) { }

        /// <summary>
        /// Supplies no template header and turns on the access check.
        /// </summary>
        public SecFile(string path, FileMode mode, FileSystemRights rights, FileShare share, FileFlags flags, FileAttributes attributes, RenteviaCore core) : this(path, mode, rights, share, flags, attributes, null, true, core) { }

        /// <summary>
        /// Per-instance lock for the one-block read cache.
        /// </summary>
        private readonly object _lock = new object();
        /// <summary>
        /// Shared by all instances. It serialises the reads of existing block content that
        /// ModifyFileData makes while merging a partial block.
        /// </summary>
        private static readonly object ReadLock = new object();
        /// <summary>
        /// Rights and Share are widened first, because an encrypted handle must read the header and
        /// the existing blocks even when the caller asked only to write. If any step throws, the
        /// stream opened so far is closed and the exception is logged and rethrown, so a failed
        /// construction never reaches OpenFiles.
        /// </summary>
        public SecFile(string path, FileMode mode, FileSystemRights rights, FileShare share, FileFlags flags, FileAttributes attributes, IHeader header, bool verifyAccess, RenteviaCore core) : base(path, mode, core)
        {
            // IsEncrypted depends only on the extension of FullPath, which the base constructor
            // has already set.
            Rights = CalculateFileSystemRights(mode, rights, IsEncrypted);
            Share = CalculateFileShare(share, IsEncrypted);
            Flags = flags;
            Attributes = attributes;
            try
            {
                if (IsEncrypted)
                {
                    // New files need a freshly built header written before any content.
                    if (Mode == FileMode.Create || Mode == FileMode.CreateNew)
                    {
                        // The user setting is only the starting value. The parent directory or a
                        // supplied header can override it, and the user's policies are applied
                        // after both.
                        var filenameEncryption = DefaultRenteviaSettings.Instance.UserSettings.FilenameEncryptionEnabled;
                        if (header == null)
                        {
                            // The parent directory is opened read-only. When it is encrypted, the
                            // new header is built from the directory's header and the file follows
                            // the directory's filename-encryption choice. Otherwise a standalone
                            // header is created for the current user.
                            using (var dir = new SecDirectory(Path.GetDirectoryName(path), FileMode.Open, FileSystemRights.ReadData | FileSystemRights.Read | FileSystemRights.Synchronize, FileShare.Delete | FileShare.Read | FileShare.Write, false, Core))
                            {
                                if (dir.IsEncrypted)
                                {
                                    filenameEncryption = dir.HasEncryptedFilename;
                                    Header = Core.EncryptionService.CreateHeader(Core.CurrentUser, dir.Header, true);
                                }
                                else
                                {
                                    Header = Core.EncryptionService.CreateHeader(Core.CurrentUser);
                                }
                            }
                        }
                        else
                        {
                            // A supplied header serves as a template, and its filename-encryption
                            // flag replaces the user setting.
                            filenameEncryption = header.IsFilenameEncrypted();
                            Header = Core.EncryptionService.CreateHeader(Core.CurrentUser, header, false);
                        }

                        var virtualFilename = FilenameHelper.RemoveRenteviaExtension(_filename);

                        // Forbidden is checked before Required, so a user holding both policies
                        // ends up with filename encryption turned on.
                        if (Core.CurrentUser.HasPolicy(PolicyKey.FilenameEncryptionForbidden))
                        {
                            filenameEncryption = false;
                        }

                        if (Core.CurrentUser.HasPolicy(PolicyKey.FilenameEncryptionRequired))
                        {
                            filenameEncryption = true;
                        }

                        // Names that are already encrypted are left alone. Otherwise the plain
                        // name, with the extension removed, is encoded with the new header and the
                        // extension is added back.
                        if (filenameEncryption && !EncryptionService.IsEncryptedFilename(_filename, Core.EncryptionService))
                        {
                            _filename = FilenameHelper.AddRenteviaExtension(Core.EncryptionService.EncodeName(virtualFilename, Core.CurrentUser, Header));
                        }

                        // Whether to add the prefix is decided from the plain name and the
                        // requested attributes, and the prefix goes onto the physical name built
                        // above.
                        if (FilenameHelper.ShouldAddExcludeFromSyncPrefix(virtualFilename, attributes))
                        {
                            _filename = FilenameHelper.AddExcludeFromSyncPrefix(_filename);
                        }

                        // The full path is rebuilt from the possibly renamed file so that the
                        // stream opens the physical name.
                        _fullPath = Path.Combine(Path.GetDirectoryName(FullPath), _filename);
                        // The header must record the final name and its encryption flag before it
                        // is written to disk.
                        Header.SetFilename(filenameEncryption, Filename);
                        Stream = OpenFile(FullPath, Mode, Rights, Share, Flags, Attributes);
                        try
                        {
                            // Sizing the stream to the header length leaves a file that holds only
                            // the header, so GetEndOfFile reports zero.
                            Stream.SetLength(Header.GetLength());
                            Header.Write(Stream);
                        }
                        catch (Exception)
                        {
                            // If the header cannot be written, the half-created file is deleted
                            // through its own stream before the exception goes on.
                            Fenvivia.Common.IO.File.Delete(Stream);
                            Stream.Close();
                            throw;
                        }
                    }
                    else
                    {
                        Stream = OpenFile(FullPath, Mode, Rights, Share, Flags, Attributes);
                        // This test uses the caller's rights, not the widened Rights. A handle
                        // opened without ReadData, WriteData or AppendData, for example to change
                        // attributes only, returns here with no header loaded and is not added to
                        // OpenFiles.
                        if (((rights & FileSystemRights.ReadData) != FileSystemRights.ReadData) && ((rights & FileSystemRights.WriteData) != FileSystemRights.WriteData) && ((rights & FileSystemRights.AppendData) != FileSystemRights.AppendData))
                        {
                            Log.FileSystem.Info("Rights are not enough to read header. Skipping read header and validation");
                            return;
                        }

                        Header = Core.EncryptionService.GetHeader(FullPath, Stream);

                        // In high-performance mode the header length must be a whole multiple of
                        // the minimum header length. For instance, with a minimum of 512, a length
                        // of 1536 passes and a length of 1500 throws.
                        if (DefaultRenteviaSettings.Instance.VolumeSettings.IsHighPerformanceModeEnabled)
                        {
                            var length = Header.GetLength();
                            if (length % Core.EncryptionService.GetMinHeaderLength() != 0)
                            {
                                Log.FileSystem.Error("header length broken! length: " + length);
                                Log.FileSystem.Verbose("header core length: " + Header.RawPart.HeaderCoreLength);
                                Log.FileSystem.Verbose("header padding: " + Header.RawPart.HeaderPaddingLength);
                                throw new Exceptions.InvalidHeaderLengthException();
                            }
                        }

                        // The access check is done only when verifyAccess is true. It runs after
                        // the header is loaded and before the handle is registered.
                        if (verifyAccess)
                        {
                            TestAccessAndUnlockFileKey();
                        }
                    }
                }
                else
                {
                    // Files without the extension have no header and are opened as they are.
                    Stream = OpenFile(FullPath, Mode, Rights, Share, Flags, Attributes);
                }

                // Registration is the last step, so other handles only see fully opened instances.
                lock (Lock)
                {
                    OpenFiles.Add(this);
                }
            }
            catch (Exception ex)
            {
                // Stream is still null here if OpenFile itself threw.
                if (Stream != null)
                {
                    Stream.Close();
                }
                Log.FileSystem.Warn(ex);
                throw;
            }
        }

        #endregion

        #region Other

        /// <summary>
        /// The result is computed once from the extension of FullPath and cached in _encrypted.
        /// SetLengthRequiresBackup resets the cache so it is read again.
        /// </summary>
        public override bool IsEncrypted
        {
            get
            {
                if (!_encrypted.HasValue)
                {
                    _encrypted = FilenameHelper.HasRenteviaExtension(FullPath);
                }
                return _encrypted.Value;
            }
        }

        /// <summary>
        /// Plain files return their physical name. Encrypted files strip the Rentevia affixes and
        /// decode the rest if it is an encrypted string. If decoding fails, the failure is logged
        /// and the stripped name is kept. The result is cached in VirtualFilename.
        /// </summary>
        public override string GetVirtualFilename()
        {
            if (!IsEncrypted)
            {
                return _filename;
            }

            if (VirtualFilename == null)
            {
                VirtualFilename = FilenameHelper.RemoveRenteviaAffixesIfRequired(_filename);
                if (Core.EncryptionService.IsEncryptedString(VirtualFilename))
                {
                    try
                    {
                        VirtualFilename = Core.EncryptionService.DecodeName(VirtualFilename, Core.CurrentUser);
                    }
                    catch (Exception ex)
                    {
                        Log.FileSystem.Warn(ex);
                    }
                }
            }
            return VirtualFilename;
        }

        /// <summary>
        /// Builds the name on disk for a plain name. The base class encodes it, the
        /// exclude-from-sync prefix is added when the name and Attributes call for it, and the
        /// Rentevia extension goes last. Plain files return the name unchanged.
        /// </summary>
        public override string GetPhysicalFilename(string filename, bool? filenameEncrypted = null)
        {
            if (!IsEncrypted)
            {
                return filename;
            }

            var encodedName = base.GetPhysicalFilename(filename, filenameEncrypted);

            if (FilenameHelper.ShouldAddExcludeFromSyncPrefix(filename, Attributes))
            {
                encodedName = FilenameHelper.AddExcludeFromSyncPrefix(encodedName);
            }
            return FilenameHelper.AddRenteviaExtension(encodedName);
        }

        /// <summary>
        /// Writes back a header that has changed. A header that grew no longer fits in front of the
        /// content, so the file is rewritten through FailsafeModifyFile, which replaces Stream with
        /// the stream it returns. A header of the same size or smaller is written in place.
        /// </summary>
        private void SetLengthRequiresBackup(uint originalHeaderLength)
        {
            var newLength = Header.GetLength();
            if (newLength > originalHeaderLength)
            {
                Stream = FileModificationHelper.FailsafeModifyFile(Stream, new FileModificationHelper.OpenParameters(Rights, Share, Flags, Attributes), FullPath, (a, b) =>
                {
                    long length;
                    if (newLength > originalHeaderLength)
                    {
                        // The copy length is the content length plus the new header length. For
                        // example, a 10,000-byte file with a 1,024-byte header that grows to 2,048
                        // gives 10,000 - 1,024 + 2,048 = 11,024.
                        length = (b.Length - originalHeaderLength) + newLength;
                        b.Seek(0, 0);
                        a.Seek(originalHeaderLength, 0);
                        // The path may change during the failsafe rewrite, so the cached
                        // encryption flag is cleared.
                        _encrypted = null;
                        // The copy loop works in chunks of at most 4 MiB, and the buffer is sized
                        // to the smaller of that and the copy length.
                        const int bufferSize = 4194304; // 1 << 22;
                        var buffer = new byte[length < bufferSize ? length : bufferSize];
                        while (length > 0)
                        {
                            // I need to assing it to Int32.
                            var count = (int)(length < bufferSize ? length : bufferSize);
                            // Reduce reads/writes.
                            if (a.Position != b.Position)
                            {
                                a.Position = b.Position;
                            }
                            // Each pass reads a chunk from b, moves b back to where the chunk
                            // began, writes the chunk into a at that same offset, then moves b
                            // past the chunk. Both streams therefore advance by count together.
                            b.Read(buffer, 0, count);
                            b.Position -= count;
                            a.Write(buffer, 0, count);
                            b.Position += count;
                            length -= count;
                        }
                    }
                    Header.Write(b);
                    // The callback returns the final positions of both streams to
                    // FailsafeModifyFile.
                    return new Tuple<long, long>((long)a.Position, (long)b.Position);
                }, null, default(CancellationToken));
            }
            else
            {
                // The entry info is taken before the header write so its modification date can be
                // put back afterwards, and a header-only change does not change the file's date.
                var info = Fenvivia.Common.IO.File.GetFileSystemEntryInfo(FullPath);

                Header.Write(Stream);

                // Without entry info there is no date to restore.
                if (info == null)
                {
                    return;
                }
                try
                {
                    // A failure to restore the date is only logged, because the new header is
                    // already on disk.
                    FileModificationHelper.RevertModificationDate(FullPath, info.LastModified);
                }
                catch (Exception ex)
                {
                    Log.FileSystem.Warn(string.Format("Trying to revert {0} failed, new {1} written, {2} changed as well!", "modification date", "header", "file"));
                    Log.FileSystem.Warn(ex);
                }
            }
        }

        /// <summary>
        /// Does nothing when the header reports that no change is needed. Otherwise the header
        /// length is taken before the base class updates the key holders, which lets
        /// SetLengthRequiresBackup choose between an in-place write and a full rewrite.
        /// </summary>
        public override void SetKeyHolders(List<IKeyHolder> keyHolders)
        {
            if (!Header.SetKeyHoldersRequired(keyHolders, Core.CurrentUser))
            {
                return;
            }

            var originalHeaderLength = Header.GetLength();
            base.SetKeyHolders(keyHolders);
            SetLengthRequiresBackup(originalHeaderLength);

            // rename file if required
            if (HasEncryptedFilename)
            {
                // An encrypted filename is tied to the key holders, so the file is renamed once
                // they change.
                RenameAfterFilenameKeyHolderChange();
            }
        }

        /// <summary>
        /// With delay set and the delayed-close handler enabled, the handle is passed to that
        /// handler and is still open when this method returns. A writable handle first writes out
        /// any regions left unwritten by SetEndOfFile, then flushes.
        /// </summary>
        public void CloseFile(bool delay = false)
        {
            if (delay && SecFileDelayedCloseHandler.Current.Enabled)
            {
                SecFileDelayedCloseHandler.Current.DelayClose(this);
                return;
            }

            if (Stream.CanWrite)
            {
                List<Fenvivia.Common.Collections.Range> rangesToWrite = null;
                long realLength;

                // The tracking entries are removed before the regions are written. ModifyFileData
                // then stops marking blocks, and DecryptBlock goes back to decrypting real
                // ciphertext.
                lock (ModifiedFiles)
                {
                    if (ModifiedFiles.TryGetValue(FullPath, out realLength))
                    {
                        rangesToWrite = ModifiedFileBlocks[FullPath].GetRanges(false);
                        ModifiedFiles.Remove(FullPath);
                        ModifiedFileBlocks.Remove(FullPath);
                    }
                }

                if (rangesToWrite != null)
                {
                    var blockSize = Header.GetBlockSize();

                    foreach (var range in rangesToWrite)
                    {
                        // For example, with a block size of 4096, a real length of 10,000 and a
                        // range starting at block 1 with length 2: offset is 4096 and bytesLeft is
                        // min(8192, 5904) = 5904, so one 5,904-byte write is made.
                        var offset = range.Location * blockSize;
                        var bytesLeft = Math.Min(range.Length * blockSize, realLength - offset);
                        // The buffer is never filled, so these regions are written as encrypted
                        // zeros.
                        var buffer = new byte[Math.Min(bytesLeft, MaxBufferSize)];

                        while (bytesLeft > 0)
                        {
                            var count = (int)Math.Min(bytesLeft, MaxBufferSize);
                            WriteFile(offset, buffer, count);
                            offset += count;
                            bytesLeft -= count;
                        }
                    }
                }

                Stream.Flush();
            }

            var isNetworkDrive = Path.IsNetworkDrive(FullPath);
            if (isNetworkDrive)
            {
                // A network close runs on a task and is waited on for at most 5000 ms. After that
                // the handle is marked closed whether or not the close has finished.
                Task.Factory.StartNew(CloseNetworkStream).Wait(5000);
            }
            else
            {
                Stream.Close();
            }

            IsClosed = true;
            CanBeClosed = false;

            // A failure to remove the handle from OpenFiles is only logged.
            try
            {
                lock (Lock)
                {
                    OpenFiles.Remove(this);
                }
            }
            catch (Exception ex)
            {
                Log.FileSystem.Warn(ex);
            }
        }

        /// <summary>
        /// Plain files are read directly at the offset. For encrypted files, every block that
        /// overlaps the request is read and decrypted, and the requested slice is copied out. The
        /// return value can be smaller than bytesToRead near the end of the file and is 0 for an
        /// empty file.
        /// </summary>
        public int ReadFile(long offset, byte[] buffer, int bytesToRead)
        {
            if (!IsEncrypted)
            {
                Stream.Seek(offset, SeekOrigin.Begin);
                return Stream.Read(buffer, 0, bytesToRead);
            }

            var blockSize = Header.GetBlockSize();
            var fileLength = GetEndOfFile();
            if (fileLength == 0)
            {
                return 0;
            }

            // This is the position of the last requested byte, clamped to the last byte of the
            // file. For example, with fileLength 10,000, offset 5,000 and 8,192 bytes requested,
            // 13,191 is clamped to 9,999.
            var bytesToReadNow = offset + bytesToRead - 1;
            if (bytesToReadNow >= fileLength)
            {
                bytesToReadNow = fileLength - 1;
            }

            // When the request ends in the file's final block, the cipher padding length is added
            // so the read covers that block's padded ciphertext.
            if (((fileLength - 1) / blockSize) == (bytesToReadNow / blockSize))
            {
                bytesToReadNow += Header.RawPart.CipherPaddingLength;
            }

            // Continuing the example with a block size of 4096: the skip is 904, blocks 1 and 2
            // are covered, and 2 × 4096 = 8192 bytes of ciphertext are read.
            var bytesInBlockSkip = (int)(offset % blockSize);

            var blockNumber = offset / blockSize;
            var nextBlockNumber = bytesToReadNow / blockSize;

            var amountOfPaddedBlocks = (int)Math.Max(((nextBlockNumber - blockNumber + 1) * blockSize), 0);

            var headerObjectLength = Header.GetLength();
            // Blocks start right after the header, so block 1 begins at the header length plus
            // 4096.
            var seekValue = headerObjectLength + (blockNumber * blockSize);

            // Decryption goes straight into the caller's buffer only when the request starts on a
            // block boundary and the buffer can hold all covered blocks. Otherwise a scratch
            // buffer is used, and the slice is copied out afterwards.
            var bufferedBuffer = bytesToRead >= amountOfPaddedBlocks && bytesInBlockSkip == 0 ? buffer : new byte[amountOfPaddedBlocks];

            int bufferedBytes;

            // For a single block, the cache is checked first. The decrypted block is cached only
            // when the request is less than half its size, since later small reads are likely to
            // fall in the same block.
            if (blockNumber == nextBlockNumber)
            {
                // We start and end in the same block. Could be an offset block as well!
                if (!ReadCachedData(blockNumber, bufferedBuffer, out bufferedBytes))
                {
                    var decryptingBuffer = new byte[blockSize];

                    Stream.Seek((long)seekValue, SeekOrigin.Begin);
                    Stream.Read(decryptingBuffer, 0, blockSize);

                    bufferedBytes = DecryptBlock(decryptingBuffer, 0, bufferedBuffer, 0, blockNumber, fileLength);
                    if (bytesToRead < (bufferedBytes / 2))
                    {
                        StoreReadDataInCache(blockNumber, bufferedBuffer, bufferedBytes);
                    }
                }
            }
            else
            {
                // All covered ciphertext is read in one call, and the blocks are then decrypted in
                // parallel. Each block writes to its own slice of bufferedBuffer, and a cached
                // block is copied in instead when one is found.
                var bufferEncrypted = new byte[amountOfPaddedBlocks];
                Stream.Seek((long)seekValue, SeekOrigin.Begin);
                Stream.Read(bufferEncrypted, 0, amountOfPaddedBlocks);

                var readData = CollectionFactory.CreateConcurrentBag<int>();
                try
                {
                    Fenvivia.Common.Threading.Parallel.For(blockNumber, nextBlockNumber + 1, index =>
                    {
                        var cachedBlock = new byte[blockSize];
                        if (ReadCachedData(index, cachedBlock, out int bytesDecrypted))
                        {
                            CommonUtils.CopyByteArrayTo(cachedBlock, 0, bytesDecrypted, bufferedBuffer, (int)((index - blockNumber) * blockSize));
                            readData.Add(bytesDecrypted);
                            return;
                        }

                        var decrypted = DecryptBlock(bufferEncrypted, (int)((index - blockNumber) * blockSize), bufferedBuffer, (int)((index - blockNumber) * blockSize), index, fileLength);
                        if (bytesToRead < (decrypted / 2))
                        {
                            StoreReadDataInCache(index, CommonUtils.CopyByteArrayTo(bufferedBuffer, (int)((index - blockNumber) * blockSize), decrypted), decrypted);
                        }
                        readData.Add(decrypted);
                    });
                }
                catch (AggregateException ex)
                {
                    foreach (var innerException in ex.InnerExceptions)
                    {
                        Log.FileSystem.Error(innerException);
                    }

                    throw ex.InnerException;
                }

                bufferedBytes = readData.Sum();
            }

            // Trims the decrypted total to the part the caller asked for. In the example the
            // blocks give 4,096 + 1,808 = 5,904 bytes, which is less than 904 + 8,192. The call
            // returns 5,904 - 904 = 5,000, the bytes from offset 5,000 to the end of the file.
            if (bufferedBytes < (bytesInBlockSkip + bytesToRead))
            {
                bufferedBytes -= bytesInBlockSkip;
            }
            else
            {
                bufferedBytes = bytesToRead;
            }

            // The copy is needed only when the scratch buffer was used.
            if (bufferedBuffer != buffer && bufferedBytes > 0)
            {
                CommonUtils.CopyByteArrayTo(bufferedBuffer, bytesInBlockSkip, bufferedBytes, buffer, 0);
            }

            return bufferedBytes;
        }

        /// <summary>
        /// Works out the plaintext length of block index. Every block is blockSize except the last,
        /// which holds the remainder. For example, with a file of 10,000 bytes and a block size of
        /// 4096, the last index is 2 and its length is 1,808.
        /// </summary>
        private int DecryptBlock(byte[] bufferEncrypted, int encryptedOffset, byte[] @out, int outOffset, long index, long fileLength)
        {
            var blockSize = Header.GetBlockSize();
            var lastIndex = ((fileLength > 0 ? fileLength - 1 : 0) / blockSize);
            var lastIndexOffset = lastIndex * blockSize;
            var length = index == lastIndex ? (int)(fileLength - lastIndexOffset) : blockSize;
            int bufferedBytes = 0;

            var useWritten = false;
            lock (ModifiedFiles)
            {
                // On a file grown by SetEndOfFile, a block whose bit is clear has never been
                // written. It is returned as zeros without decrypting anything.
                if (ModifiedFiles.ContainsKey(FullPath) && !ModifiedFileBlocks[FullPath][(int)index])
                {
                    useWritten = true;
                }
            }

            if (useWritten)
            {
                var decrypted = new byte[length];
                CommonUtils.CopyByteArrayTo(decrypted, 0, length, @out, outOffset);
                bufferedBytes = length;
            }
            else
            {
                // Only a short last block was encrypted with padding, so full blocks are decrypted
                // without it.
                var paddingMode = index == lastIndex && length != blockSize ? Header.GetPadding() : PaddingMode.None;

                try
                {
                    bufferedBytes = CryptoStream(bufferEncrypted, encryptedOffset, @out, outOffset, length, index, paddingMode, CryptoStreamMode.Decryption);
                }
                catch (InvalidPaddingException ex)
                {
                    // A block whose padding is invalid is logged and returned as zeros of its
                    // plaintext length, so the rest of the read can go on.
                    Log.FileSystem.Warn(ex);

                    var wasteEmptyDecryptedStream = new byte[length];
                    CommonUtils.CopyByteArrayTo(wasteEmptyDecryptedStream, 0, length, @out, outOffset);
                    bufferedBytes = length;
                }
            }
            return bufferedBytes;
        }

        /// <summary>
        /// A cache hit needs the same block number and the same current stream length. At most
        /// buffer.Length bytes are copied into the caller's buffer.
        /// </summary>
        private bool ReadCachedData(long blockNumber, byte[] buffer, out int bytesRead)
        {
            lock (_lock)
            {
                if (_ReadCachedDataBlockIndex != null && _ReadCachedDataBlockIndex.Equals(CreateReadingModificationCacheKey(blockNumber)))
                {
                    bytesRead = _ReadingCacheBuffer.Length;
                    if (buffer.Length < bytesRead)
                    {
                        bytesRead = buffer.Length;
                    }
                    CommonUtils.CopyByteArrayTo(_ReadingCacheBuffer, 0, bytesRead, buffer, 0);
                    return true;
                }

                bytesRead = 0;
                return false;
            }
        }

        /// <summary>
        /// The data is copied, so later changes to the caller's buffer do not affect the cached
        /// block.
        /// </summary>
        private void StoreReadDataInCache(long blockNumber, byte[] buffer, int bytesRead)
        {
            lock (_lock)
            {
                _ReadCachedDataBlockIndex = CreateReadingModificationCacheKey(blockNumber);
                _ReadingCacheBuffer = CommonUtils.CopyByteArrayTo(buffer, 0, bytesRead);
            }
        }

        [NotNull]
        private CacheKey CreateReadingModificationCacheKey(long blockNumber)
        {
            // Including Stream.Length in the key means any resize invalidates the cached block.
            var cacheKey = CacheKey.From(blockNumber, Stream.Length);
            return cacheKey;
        }

        /// <summary>
        /// Called before any write or resize of an encrypted file, so stale plaintext is never
        /// served.
        /// </summary>
        private void ClearReadingCache()
        {
            lock (_lock)
            {
                _ReadCachedDataBlockIndex = null;
                _ReadingCacheBuffer = null;
            }
        }

        /// <summary>
        /// Plain files are written directly. For encrypted files, each affected block is rebuilt
        /// and encrypted in parallel, and the results are joined in block order and written with
        /// one call at the header length plus the first block's offset. The method returns
        /// bytesToWrite.
        /// </summary>
        public int WriteFile(long offset, byte[] input, int bytesToWrite)
        {
            if (!IsEncrypted)
            {
                Stream.Seek(offset, SeekOrigin.Begin);
                Stream.Write(input, 0, bytesToWrite);
                return bytesToWrite;
            }

            ClearReadingCache();

            var blockSize = Header.GetBlockSize();
            var fileLength = GetEndOfFile();
            var blockNumber = offset / blockSize;
            var nextBlockNumber = (offset + bytesToWrite - 1) / blockSize;
            var unpaddedFileLength = (fileLength == 0 ? 0 : fileLength - 1) / blockSize;

            // The value here is really the index of the current last block. A write that starts
            // past it extends the file first, so the gap is tracked as unwritten. For example, a
            // file of 10,000 bytes (last block 2) written at offset 20,000 starts in block 4 and
            // triggers SetEndOfFile.
            if (blockNumber > unpaddedFileLength)
            {
                SetEndOfFile(offset + bytesToWrite);
            }

            var bytesInBlockSkip = (int)(offset % blockSize);

            var dictionary = CollectionFactory.CreateConcurrentDictionary<long, Tuple<int, byte[]>>();
            try
            {
                Fenvivia.Common.Threading.Parallel.For(blockNumber, nextBlockNumber + 1, index =>
                {
                    int dataOffset;
                    int blockSkip;
                    // The first block starts at the in-block skip and takes input from offset 0.
                    // Each later block starts at a block boundary. For example, writing 8,000
                    // bytes at offset 5,000 gives block 1 with a skip of 904 and 3,192 bytes,
                    // block 2 from input 3,192 with 4,096 bytes, and block 3 from input 7,288 with
                    // 712 bytes.
                    if (index == blockNumber)
                    {
                        dataOffset = 0;
                        blockSkip = bytesInBlockSkip;
                    }
                    else
                    {
                        dataOffset = (int)((index - blockNumber) * blockSize) - bytesInBlockSkip;
                        blockSkip = 0;
                    }

                    var length = Math.Min(blockSize - blockSkip, bytesToWrite - dataOffset);
                    // The buffer holds one block plus room for cipher padding. ModifyFileData may
                    // enlarge it, which is why it is passed by ref.
                    var encryptedBuffer = new byte[blockSize + (int)Header.RawPart.CipherPaddingLength];
                    var totalBytesWritten = ModifyFileData(input, dataOffset, ref encryptedBuffer, 0, index, blockSkip, length, fileLength);
                    dictionary[index] = new Tuple<int, byte[]>(totalBytesWritten, encryptedBuffer);
                });
            }
            catch (AggregateException ex)
            {
                foreach (var innerException in ex.InnerExceptions)
                {
                    Log.FileSystem.Error(innerException);
                }

                throw ex.InnerException;
            }

            var headerObjectLength = Header.GetLength();
            var seekValue = headerObjectLength + (blockNumber * blockSize);
            Stream.Seek((long)seekValue, SeekOrigin.Begin);

            using (var paddedStream = new MemoryStream())
            {
                for (var index = blockNumber; index <= nextBlockNumber; ++index)
                {
                    // Blocks are joined in index order, and only the Item1 bytes of each buffer
                    // are used.
                    dictionary.TryGetValue(index, out Tuple<int, byte[]> write);
                    paddedStream.Write(write.Item2, 0, write.Item1);
                }

                Stream.Write(paddedStream.ToArray(), 0, (int)paddedStream.Length);
            }

            // Other handles on this path are given the current header object.
            FlushCryptoStreamChanges();

            return bytesToWrite;
        }

        /// <summary>
        /// Produces the ciphertext of one block. A partial block is first merged with the block's
        /// existing plaintext. The result is encrypted, any overlapping-bytes trailer is added, and
        /// the block is marked as written when its file is tracked.
        /// </summary>
        private int ModifyFileData(byte[] data, int dataOffset, ref byte[] encryptedBuffer, int encryptedOffset, long index, int bytesInBlockSkip, int bytestowrite, long fileLength)
        {
            var blockSize = Header.GetBlockSize();

            // The write reaches the end of the file when it covers the last logical byte. In that
            // case no old bytes after it need to be kept.
            var reachesEndOfFile = ((index * blockSize) + bytesInBlockSkip + bytestowrite) >= fileLength;
            var hasLeadingBytes = bytesInBlockSkip > 0;
            // Old trailing bytes matter only when the write stops inside the block and the file
            // goes on past that point.
            var hasTrailingBytes = !reachesEndOfFile && (bytesInBlockSkip + bytestowrite) < blockSize;

            // rewrite blocks that i need to read before
            if (hasLeadingBytes | hasTrailingBytes)
            {
                var result = new MemoryStream();
                var buffer = new byte[blockSize];
                int bytesRead;

                // Borders read data.
                lock (ReadLock)
                {
                    // The old plaintext of the whole block is read, and it may be shorter than a
                    // block at the end of the file. Unwritten blocks of a tracked file come back
                    // as zeros.
                    bytesRead = ReadFile(index * blockSize, buffer, blockSize);
                }

                // fill with leading bytes
                if (hasLeadingBytes)
                {
                    result.Write(buffer, 0, bytesInBlockSkip);
                }

                // fill data
                result.Write(data, dataOffset, bytestowrite);

                // fill trailing bytes
                if ((bytesInBlockSkip + bytestowrite) < bytesRead)
                {
                    var start = bytesInBlockSkip + bytestowrite;
                    var bytesSkip = bytesRead - start;
                    result.Write(buffer, start, bytesSkip);
                }

                data = result.ToArray();
                dataOffset = 0;
                bytestowrite = data.Length;
            }

            // encrypt data
            var blockPaddingMode = bytestowrite == blockSize ? PaddingMode.None : Header.GetPadding();

            var totalBytesWritten = CryptoStream(data, dataOffset, encryptedBuffer, encryptedOffset, bytestowrite, index, blockPaddingMode, CryptoStreamMode.Encryption);

            // Each trailer byte holds the trailer length itself. The buffer is enlarged when the
            // trailer goes past its end.
            if (Header.AreOverlappingBytesSupported() && blockPaddingMode != PaddingMode.None)
            {
                var offset = encryptedOffset + totalBytesWritten;
                var length = Rentevia.Encryption.Headers.Header.GetOverlappingBytesLengthForFileLength(bytestowrite);
                if (length != 0)
                {
                    var newArrayLength = (int)(offset + length);
                    if (newArrayLength > encryptedBuffer.Length)
                    {
                        Array.Resize(ref encryptedBuffer, newArrayLength);
                    }
                    for (int i = 0; i < length; i++)
                    {
                        encryptedBuffer[offset + i] = (byte)length;
                    }
                    totalBytesWritten += (int)length;
                }
            }

            // mark block as modified
            lock (ModifiedFiles)
            {
                if (ModifiedFiles.ContainsKey(FullPath))
                {
                    var array = ModifiedFileBlocks[FullPath];
                    // resize array if neccessary
                    if (array.Length < ((index) + 1))
                    {
                        array.Length = (int)(index + 1);
                    }
                    array.Set((int)index, true);
                }
            }

            return totalBytesWritten;
        }

        /// <summary>
        /// The logical length is the stream length minus the header overhead. For example, a stream
        /// of 11,024 bytes with an overhead of 1,024 gives 10,000.
        /// </summary>
        public long GetEndOfFile()
        {
            if (!IsEncrypted)
            {
                return Stream.Length;
            }
            return Stream.Length - Header.GetOverhead();
        }

        /// <summary>
        /// A resize changes which block is last, and the last block is padded differently from full
        /// blocks. The block that gains or loses that role is therefore read before the resize and
        /// written again afterwards. Setting the current length does nothing.
        /// </summary>
        public void SetEndOfFile(long length)
        {
            if (!IsEncrypted)
            {
                Stream.SetLength(length);
                return;
            }

            var blockSize = Header.GetBlockSize();
            ClearReadingCache();

            var fileSize = GetEndOfFile();
            if (length == fileSize)
            {
                // do nothing
                return;
            }
            else
            {
                var fileBlockNumber = (fileSize == 0 ? 0 : fileSize - 1) / blockSize;
                var blockNumber = (length == 0 ? 0 : length - 1) / blockSize;
                // This is true when the old length ends partway into a block, and blockToWriteSet
                // is the same test for the new length.
                var blockToWriteSeek = fileSize % blockSize > 0;
                var blockToWriteSet = length % blockSize > 0;

                long blockToWrite = 0;
                int blockToWriteSize = 0;
                var buffer = new byte[blockSize];
                if (length < fileSize)
                {
                    // When shrinking to a length that ends partway into a block, the new last
                    // block's first length % blockSize bytes are encrypted again with padding.
                    if (blockToWriteSet)
                    {
                        blockToWrite = blockNumber;
                        // write more, so the next set fits
                        blockToWriteSize = (int)(length % blockSize);
                    }
                }
                else
                {
                    // When growing from a length that ended partway into a block, the old last
                    // block is encrypted again. It is written as a full block if the new length
                    // covers it, and otherwise to length % blockSize. For example, growing from
                    // 10,000 to 20,000 with a block size of 4096 rewrites block 2 as 4,096 bytes:
                    // its 1,808 old bytes followed by zeros.
                    if (blockToWriteSeek)
                    {
                        blockToWrite = fileBlockNumber;
                        if (((fileBlockNumber + 1) * blockSize) <= length)
                        {
                            blockToWriteSize = blockSize;
                        }
                        else
                        {
                            blockToWriteSize = (int)(length % blockSize);
                        }
                    }
                }

                if (blockToWriteSize > 0)
                {
                    // The read must happen before the header length changes, while the block still
                    // decrypts with its old padding.
                    ReadFile((blockToWrite * blockSize), buffer, blockSize);
                }

                // set header filesize
                Header.SetFileLength(Stream, length);

                var newRealFileLength = Header.GetOverhead() + length;

                // The physical size is the header overhead plus the new logical length.
                Stream.SetLength(newRealFileLength);

                FlushCryptoStreamChanges();

                if (blockToWriteSize > 0)
                {
                    WriteFile((blockToWrite * blockSize), buffer, blockToWriteSize);
                }

                // A tracked file gets its new length and a bit array sized to the new block count.
                // An untracked file that grows starts being tracked: its old blocks are marked
                // written and the new ones unwritten. For example, growing 10,000 to 20,000 gives
                // 5 bits, with bits 0 to 2 set and bits 3 and 4 clear. Shrinking an untracked file
                // starts no tracking.
                lock (ModifiedFiles)
                {
                    if (ModifiedFiles.ContainsKey(FullPath))
                    {
                        ModifiedFiles[FullPath] = length;
                        ModifiedFileBlocks[FullPath].Length = (int)blockNumber + 1;
                    }
                    if (!ModifiedFiles.ContainsKey(FullPath) && length > fileSize)
                    {
                        ModifiedFiles[FullPath] = length;
                        var bitArray = new BitArray((int)blockNumber + 1);
                        if (fileSize > 0)
                        {
                            // all previous blocks have been written
                            for (long index = 0; index <= fileBlockNumber; index++)
                            {
                                bitArray[(int)index] = true;
                            }
                        }
                        ModifiedFileBlocks[FullPath] = bitArray;
                    }
                }
            }
        }

        public void SetAllocationSize(long length)
        {
        }

        /// <summary>
        /// flushToDisk is passed on to the stream. A null or non-writable stream is ignored.
        /// </summary>
        public void FlushFile(bool flushToDisk = false)
        {
            if (Stream != null && Stream.CanWrite)
            {
                Stream.Flush(flushToDisk);
            }
        }

        public override void SetAttributesAndFileTime(FileAttributes attributes, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime)
        {
            // Without WriteAttributes the call returns and changes nothing.
            if (((Rights & FileSystemRights.WriteAttributes) != FileSystemRights.WriteAttributes))
            {
                return;
            }

            File.SetAttributesAndFileTime(Stream, attributes, creationTime, lastAccessTime, lastWriteTime);
        }

        /// <summary>
        /// Copies the file to newPath, encrypting or decrypting it on the way. forceEncrypt is
        /// recalculated: it can be true only for a plain source, either because it was asked for or
        /// because the target's parent is encrypted and decryption was not asked for. forceDecrypt
        /// stays true only for an encrypted source.
        /// </summary>
        public override void Crypt(string newPath, bool forceEncrypt, bool forceDecrypt, bool delayDelete = false, bool recursive = true, SecFile newFile = null, IProgress<ByteProgress> progress = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            try
            {
                var wasForcedEncrypt = forceEncrypt || forceDecrypt;
                forceEncrypt = !IsEncrypted && (forceEncrypt || EncryptionService.IsEncryptedParent(newPath) && !forceDecrypt);
                forceDecrypt = IsEncrypted && forceDecrypt;

                // The source's attributes and times are read first so they can be given to the
                // copy.
                var attributes = File.GetFileSystemEntryInfo(FullPath);

                if (attributes == null)
                {
                    throw new Fenvivia.Common.IO.FileNotFoundException();
                }

                var buffer = new byte[MaxBufferSize];
                long offset = 0;

                if (forceEncrypt || forceDecrypt)
                {
                    // An encrypted source with an extension on the target has its affixes removed,
                    // which makes the target plain. A plain source whose target lacks the
                    // extension gets one, which makes the target encrypted.
                    var force = IsEncrypted && FilenameHelper.HasRenteviaExtension(newPath);
                    // add or remove raised bcx extensions when crypting
                    if (force)
                    {
                        newPath = FilenameHelper.RemoveRenteviaAffixesIfRequired(newPath);
                    }
                    else if (!IsEncrypted && !FilenameHelper.HasRenteviaExtension(newPath))
                    {
                        newPath = FilenameHelper.AddRenteviaExtensionToPath(newPath);
                    }

                    var dispose = false;
                    var replaced = false;

                    // A handle supplied by the caller is written to but not closed here. A handle
                    // created here is closed in the finally block.
                    if (newFile == null)
                    {
                        newFile = new SecFile(newPath, FileMode.Create, FileSystemRights.ReadData | FileSystemRights.WriteData | FileSystemRights.AppendData | FileSystemRights.Read | FileSystemRights.Write | FileSystemRights.Synchronize, FileShare.Delete | FileShare.Read | FileShare.Write, Core);
                        dispose = true;
                    }
                    try
                    {
                        ByteProgress byteProgress = null;

                        if (progress != null)
                        {
                            var fileSize = GetEndOfFile();

                            byteProgress = new ByteProgress
                            {
                                Total = fileSize
                            };
                        }

                        int read;
                        // Each chunk extends the target's logical length before it is written.
                        // Cancellation is checked after each chunk.
                        while ((read = ReadFile(offset, buffer, buffer.Length)) > 0)
                        {
                            newFile.SetEndOfFile(offset + read);
                            newFile.WriteFile(offset, buffer, read);
                            offset += read;

                            if (progress != null)
                            {
                                byteProgress.Current = offset;
                                progress.Report(byteProgress.Clone());
                            }

                            cancellationToken.ThrowIfCancellationRequested();
                        }
                        newFile.SetAttributesAndFileTime(attributes.Attributes, attributes.Created, attributes.LastAccessed, attributes.LastModified);

                        if (!delayDelete)
                        {
                            // The source is deleted through its open stream unless delayDelete is
                            // set.
                            Fenvivia.Common.IO.File.Delete(Stream);
                        }

                        FullPath = newFile.FullPath;
                        replaced = true;
                    }
                    finally
                    {
                        if (dispose)
                        {
                            newFile.CloseFile();
                        }

                        // The stream is switched only after a complete copy. This handle leaves
                        // OpenFiles before reopening; otherwise OpenFile's collision sweep would
                        // find it under the new path and close it.
                        if (replaced)
                        {
                            Stream.Close();
                            lock (Lock)
                            {
                                OpenFiles.Remove(this);
                            }
                            Stream = OpenFile(FullPath, FileMode.Open, Rights, Share, Flags, Attributes);
                            lock (Lock)
                            {
                                OpenFiles.Add(this);
                            }
                        }
                    }
                }
                else if (wasForcedEncrypt && !Path.GetDirectoryName(FullPath).CaseInsensitiveEquals(Path.GetDirectoryName(newPath)))
                {
                    // When a force flag was given but no conversion applies and the directory
                    // changes, the raw bytes, including any header, are copied unchanged with a
                    // plain stream.
                    using (var newStream = OpenFile(newPath, FileMode.Create, FileSystemRights.ReadData | FileSystemRights.WriteData | FileSystemRights.AppendData | FileSystemRights.Read | FileSystemRights.Write | FileSystemRights.Synchronize, FileShare.Delete | FileShare.Read | FileShare.Write, 0, FileAttributes.Normal))
                    {
                        Stream.Seek(0, SeekOrigin.Begin);
                        int read;
                        while ((read = Stream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            newStream.Write(buffer, 0, read);
                            offset += read;
                        }
                        // Flush here, or else we could lose data.
                        newStream.Flush();
                        Fenvivia.Common.IO.File.SetAttributesAndFileTime(newStream, attributes.Attributes, attributes.Created, attributes.LastAccessed, attributes.LastModified);
                    }

                    FullPath = newPath;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Moving a plain file into an encrypted parent in another directory becomes a Crypt.
        /// Otherwise the target is released, and the file is moved through its open stream when
        /// possible or else by closing, moving and reopening. For an encrypted file whose name
        /// changed, the header is updated to the new name.
        /// </summary>
        public override void RenameOrMove(string newPath)
        {
            var sameDirectory = Path.GetDirectoryName(FullPath).Equals(Path.GetDirectoryName(newPath));

            // handle case where both crypting and renaming
            if (!IsEncrypted && EncryptionService.IsEncryptedParent(newPath) && !sameDirectory)
            {
                Crypt(newPath, true, false);
                return;
            }

            if (Path.Exists(newPath))
            {
                // close any open file streams
                List<SecFile> files;
                // The list is copied under Lock and the handles are closed outside it, because
                // CloseFile removes entries from OpenFiles, and a list cannot change while being
                // enumerated.
                lock (Lock)
                {
                    files = OpenFiles.Where(item => item.FullPath.Equals(newPath)).ToList();
                }
                foreach (var file in files)
                {
                    file.CloseFile(false);
                }
            }

            // The delayed-close handler is asked to release both the source and target paths
            // before the move.
            SecFileDelayedCloseHandler.Current.PerformClose(FullPath, FileSystemRights.ReadData | FileSystemRights.Read | FileSystemRights.Synchronize, FileShare.None);
            SecFileDelayedCloseHandler.Current.PerformClose(newPath, FileSystemRights.ReadData | FileSystemRights.Read | FileSystemRights.Synchronize, FileShare.None);

            var read = (Stream != null && Stream.CanRead);
            // The move goes through the open stream only on the same drive, with a readable
            // stream, with Delete rights and off a network drive. Every other case closes, moves
            // and reopens.
            if (Path.IsSameDrive(FullPath, newPath) && read && (this.Rights & FileSystemRights.Delete) == FileSystemRights.Delete && !Path.IsNetworkDrive(FullPath))
            {
                try
                {
                    Fenvivia.Common.IO.File.Move(Stream, newPath);
                }
                catch (Fenvivia.Common.IO.NotSameDeviceException)
                {
                    // This might happen if the source or the target resides on a network drive.
                    MoveOpenedInSameDrive(newPath, read);
                }
            }
            else
            {
                MoveOpenedInSameDrive(newPath, read);
            }

            // The old name is kept so it can be compared after FullPath is set, showing whether
            // the file name itself changed.
            var oldName = _filename;

            FullPath = newPath;

            // rename filename in header
            if (IsEncrypted && oldName != _filename && Stream != null && Stream.CanWrite)
            {
                try
                {
                    var originalHeaderLength = Header.GetLength();
                    Header.SetFilename(HasEncryptedFilename, _filename);
                    // Failures while rewriting the header are only logged, because the move has
                    // already happened.
                    SetLengthRequiresBackup(originalHeaderLength);
                }
                catch (Exception ex)
                {
                    Log.FileSystem.Warn("failed writing new filename to header");
                    Log.FileSystem.Warn(ex);
                }
            }
        }

        /// <summary>
        /// A readable stream is closed before the path move and reopened at newPath. FullPath still
        /// holds the old path during the reopen, so OpenFile's sweep on newPath does not close this
        /// handle.
        /// </summary>
        private void MoveOpenedInSameDrive(string newPath, bool read)
        {
            if (read)
            {
                Stream.Close();
            }

            // The move replaces an existing target, may fall back to copying, and writes through.
            Fenvivia.Common.IO.File.Move(FullPath, newPath, Fenvivia.Common.IO.MoveFileOptions.ReplaceExisting | Fenvivia.Common.IO.MoveFileOptions.CopyAllowed | Fenvivia.Common.IO.MoveFileOptions.WriteThrough);

            if (read)
            {
                Stream = OpenFile(newPath, FileMode.Open, Rights, Share, Flags, Attributes);
            }
        }

        #endregion

        #region helper

        /// <summary>
        /// The IV for each block is derived from the header IV and the block number, so any block
        /// can be encrypted or decrypted on its own. This is what allows random access and the
        /// parallel loops. When decrypting a padded block, the cipher padding length is added so
        /// the whole padded ciphertext is read.
        /// </summary>
        private int CryptoStream(byte[] input, int inputOffset, byte[] output, int outputOffset, int length, long blockNumber, PaddingMode paddingMode, CryptoStreamMode mode)
        {
            if (mode == CryptoStreamMode.Decryption && paddingMode != PaddingMode.None)
            {
                length += (int)Header.RawPart.CipherPaddingLength;
            }

            var iv = HashUtils.SetIVec(Header.Iv, (ulong)blockNumber, Header.FileKey.ForEncryption);

            var crypto = Core.EncryptionService.GetAesCryptoProvider(Header.FileKey, iv, Header.GetMode(), paddingMode);

            var bytesWritten = crypto.Crypt(input, inputOffset, output, outputOffset, length, mode);

            return bytesWritten;
        }

        private void FlushCryptoStreamChanges()
        {
            lock (Lock)
            {
                // Other handles on the same path are given this Header object itself, so they see
                // the new file length and key-holder changes.
                foreach (var openFile in OpenFiles)
                {
                    if (openFile != this && openFile.FullPath.Equals(FullPath))
                    {
                        openFile.Header = Header;
                    }
                }
            }
        }

        /// <summary>
        /// Before opening, matching delayed closes are performed and every registered handle on the
        /// same path is closed. On a sharing violation, pending delayed closes are snapshotted, the
        /// path is closed with FileShare.None, and the open is tried once more. Only a successful
        /// retry is logged, and if the retry throws, that exception goes to the caller.
        /// </summary>
        private FileStream OpenFile(string path, FileMode mode, FileSystemRights rights, FileShare share, FileFlags flags, FileAttributes attributes)
        {
            SecFileDelayedCloseHandler.Current.PerformClose(path, rights, share);

            List<SecFile> fileStreams;
            lock (Lock)
            {
                fileStreams = OpenFiles.Where(item => item.FullPath.Equals(path)).ToList();
            }

            foreach (var item in fileStreams.ToList())
            {
                item.CloseFile();
                Log.FileSystem.Info("We closed a file stream which would collide with the one we just opened to prevent data corruption.");
            }

            try
            {
                return Fenvivia.Common.IO.File.Open(path, mode, rights, share, flags, attributes);
            }
            catch (Fenvivia.Common.IO.SharingViolationException ex)
            {
                // The snapshot is taken before PerformClose so the log shows the entries that were
                // pending when the violation happened.
                var list = SecFileDelayedCloseHandler.Current.ToList();
                SecFileDelayedCloseHandler.Current.PerformClose(path, FileSystemRights.ReadData | FileSystemRights.Read | FileSystemRights.Synchronize, FileShare.None);
                var result = Fenvivia.Common.IO.File.Open(path, mode, rights, share, flags, attributes);
                Log.FileSystem.Warn("opening file failed");
                Log.FileSystem.Warn("FileSystemRights=" + rights);
                Log.FileSystem.Warn("FileSystemShare=" + share);
                Log.FileSystem.Warn("list of delayed close:");
                foreach (var item in list)
                {
                    Log.FileSystem.Warn("{0} :rights={1}, share={2}", item.FullPath, item.Rights, item.Share);
                }
                Log.FileSystem.Warn(ex);
                return result;
            }
        }

        /// <summary>
        /// Dispose closes at once and never uses the delayed close.
        /// </summary>
        public override void Dispose()
        {
            CloseFile();
        }

        /// <summary>
        /// AppendData implies WriteData. For an encrypted file, creating implies WriteData, and
        /// WriteData implies ReadData, because partial-block writes read the existing plaintext.
        /// For example, AppendData alone on an encrypted file becomes AppendData | WriteData |
        /// ReadData.
        /// </summary>
        public static FileSystemRights CalculateFileSystemRights(FileMode mode, FileSystemRights rights, bool isEncrypted)
        {
            var calculatedRights = rights;
            if ((calculatedRights & FileSystemRights.AppendData) == FileSystemRights.AppendData)
            {
                calculatedRights |= FileSystemRights.WriteData;
            }
            if (isEncrypted)
            {
                if (mode == FileMode.Create || mode == FileMode.CreateNew)
                {
                    calculatedRights |= FileSystemRights.WriteData;
                }
                if ((calculatedRights & FileSystemRights.WriteData) == FileSystemRights.WriteData)
                {
                    calculatedRights |= FileSystemRights.ReadData;
                }
            }
            return calculatedRights;
        }

        /// <summary>
        /// Encrypted files always add shared reading to the requested share. Plain files keep the
        /// caller's value.
        /// </summary>
        public static FileShare CalculateFileShare(FileShare share, bool isEncrypted)
        {
            if (isEncrypted)
            {
                return share | FileShare.Read;
            }
            return share;
        }

        /// <summary>
        /// Runs on the task that CloseFile starts for network paths, so that a slow close can be
        /// abandoned after the timeout.
        /// </summary>
        private void CloseNetworkStream()
        {
            Stream.Close();
        }
        #endregion
    }
}
