/*
 * Gives each open handle read and write access to one file. Files without the Rentevia extension
 * get plain stream I/O. Encrypted files store fixed-size cipher blocks behind a header, and this
 * code moves plaintext into and out of those blocks. The constructor creates or loads the header,
 * then opens the stream through OpenInternal, which first closes conflicting handles found in a
 * static registry of open instances. ReadFile and WriteFile turn plaintext offsets into block
 * ranges, decrypt or encrypt those blocks in parallel, and place the cipher right after the
 * header. SetEndOfFile and the write path keep a static per-path bitmap of blocks that hold real
 * cipher after a growth, and CloseFile fills the rest with encrypted zeros. Crypt and RenameOrMove
 * switch an instance between plain and encrypted form or move it to a new path.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Rentevia.Core;
using Rentevia.Core.Exceptions;
using Rentevia.Core.IO;
using Rentevia.Desktop.Locations;
using Rentevia.Encryption;
using Rentevia.Encryption.Headers;
using Fenvivia.Common;
using Fenvivia.Common.Cache;
using Fenvivia.Common.Collections;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using EncryptionHeader = Rentevia.Encryption.Headers.Header;
using FileAttributes = Fenvivia.Common.IO.FileAttributes;
using FileMode = Fenvivia.Common.IO.FileMode;
using FileShare = Fenvivia.Common.IO.FileShare;
using FileSystemRights = Fenvivia.Common.IO.FileSystemRights;
using Path = Fenvivia.Common.IO.Path;

namespace Rentevia.Desktop.IO
{
    /// <summary>
    /// Stream is public, but for encrypted files its bytes are header plus cipher, so plaintext
    /// offsets and lengths only make sense through ReadFile, WriteFile, GetEndOfFile and
    /// SetEndOfFile.
    /// </summary>
    public sealed class SecFile : SecItem
    {
        /// <summary>
        /// Chunk limit for the zero buffer that CloseFile encrypts over unwritten blocks. 4 * 1024
        /// * 1024 is 4 MiB, so a 10 MiB run is written as calls of 4, 4 and 2 MiB.
        /// </summary>
        private const long MaxTempBufferSize = 4 * 1024 * 1024;

        public FileFlags Flags;
        public FileAttributes Attributes;
        public FileSystemRights Rights;
        public FileShare Share;
        public FileStream Stream;

        /// <summary>
        /// CloseFile clears this flag. OpenInternal's second and third closing rules only pick
        /// handles that have it set; its first rule ignores it.
        /// </summary>
        public bool CanBeClosed;
        public bool IsClosed;

        /// <summary>
        /// Holds the plaintext of one block for this instance. The key combines the block number
        /// with the current stream length, so any resize makes older entries miss, and WriteFile
        /// and SetEndOfFile also clear the cache explicitly.
        /// </summary>
        private CacheKey _currentReadKey;
        private byte[] _currentReadResult;
        /// <summary>
        /// Keeps key and data consistent as a pair, including during the parallel block lookups in
        /// ReadFile.
        /// </summary>
        private readonly object _readLock = new object();

        private readonly IDesktopLocation _location;
        /// <summary>
        /// Overload with no extra flags, normal attributes, no header to inherit, and key
        /// verification when an existing encrypted file is opened.
        /// </summary>
        public SecFile(string path, IDesktopLocation location, FileMode mode, FileSystemRights rights, FileShare share) : this(path, location, mode, rights, share, FileFlags.None, FileAttributes.Normal, null, true)
        {
            
        }

        /// <summary>
        /// Guards _files, which holds instances registered at the end of the constructor or after
        /// Crypt reopens them, until CloseFile removes them. The registry is used to find handles
        /// to close, to share header updates and to find open targets of a move.
        /// </summary>
        private static readonly object StaticListLock = new object();
        private static readonly List<SecFile> _files = new List<SecFile>();

        /// <summary>
        /// Both dictionaries are keyed by full path and shared by every instance. _eofLength holds
        /// the plaintext length after a growth through SetEndOfFile, and _blockCache has one bit
        /// per block, set once the block carries written cipher. Entries are created in
        /// SetEndOfFile and removed in CloseFile, and every access locks _eofLength.
        /// </summary>
        private static readonly Dictionary<string, long> _eofLength = new Dictionary<string, long>();
        private static readonly Dictionary<string, BitArray> _blockCache = new Dictionary<string, BitArray>();
        /// <summary>
        /// Serializes the read-for-merge step in XorWriteSmallBlockPluginData across all instances
        /// and threads.
        /// </summary>
        private static readonly object _lockRead = new object();
               
        public SecFile(string path, IDesktopLocation location, FileMode mode, FileSystemRights rights, FileShare share, FileFlags flags, FileAttributes attributes, IHeader header, bool verifyAccess) : base(path, mode)
        {
            _location = location;

            // Rights and Share are derived before any OpenInternal call because the stream is
            // opened with them. For encrypted files they are widened so partial block writes can
            // read the block they change.
            Rights = CalculateFileSystemRights(mode, rights, IsEncrypted);
            Share = CalculateFileShare(share, IsEncrypted);
            Flags = flags;
            Attributes = attributes;

            try
            {
                if (IsEncrypted)
                {
					// A new encrypted file gets a fresh header that is written at once, so it is
					// not left on disk without one. Existing files load their header in the else
					// branch.
					if (Mode == FileMode.Create || Mode == FileMode.CreateNew)
					{
						// The setting is only the starting value. An encrypted parent directory
						// replaces it, and a supplied header replaces it in turn.
						var condition = DefaultRenteviaSettings.Instance.UserSettings.FilenameEncryptionEnabled;
						if (header == null)
						{
							// The parent is opened for read with full sharing and without key
							// verification, only so the new header can be derived from the
							// parent's header.
							using (var secParent = new SecDirectory(Path.GetDirectoryName(path), FileMode.Open, FileSystemRights.Read, FileShare.ReadWriteDelete, false))
							{
								if (secParent.IsEncrypted)
								{
									condition = secParent.HasEncryptedFilename;
									Header = EncryptionService.CreateHeader(UserManagementService.CurrentUser, secParent.Header, true);
								}
								else
								{
									Header = EncryptionService.CreateHeader(UserManagementService.CurrentUser);
								}
							}
						}
						else
						{
							// when a renaming process has happened the header stays the same but we use it in order to check the option if encrypted filenames are enabled or not and to create the new filename
							condition = header.IsFilenameEncrypted();

							Header = EncryptionService.CreateHeader(UserManagementService.CurrentUser, header, false);
						}

						// The name without the extension is the input both for encoding and for
						// the exclude-from-sync decision, so that decision always sees the plain
						// name.
						var filename = FilenameHelper.RemoveRenteviaExtension(_filename);

						// Policies are applied after settings and headers. Required is checked
						// last, so a user holding both policies gets encrypted names.
						if (UserManagementService.CurrentUser.HasPolicy(Core.UserManagement.Domain.PolicyKey.FilenameEncryptionForbidden))
                        {
                            condition = false;
                        }
                        if (UserManagementService.CurrentUser.HasPolicy(Core.UserManagement.Domain.PolicyKey.FilenameEncryptionRequired))
                        {
                            condition = true;
                        }
                        
                        // A name that already looks encrypted is not encoded a second time.
                        if (condition && !EncryptionService.IsEncryptedFilename(_filename))
						{
							_filename = FilenameHelper.AddRenteviaExtension(EncryptionService.EncodeName(filename, UserManagementService.CurrentUser, Header));
						}

						if (FilenameHelper.RequiresExcludeFromSyncPrefix(filename, location, attributes))
						{
							_filename = FilenameHelper.AddExcludeFromSyncPrefix(_filename);
						}

						// The path is rebuilt from the original directory and the possibly encoded
						// and prefixed name, so the file is created under its physical name rather
						// than the one passed in.
						_fullPath = Path.Combine(Path.GetDirectoryName(FullPath), _filename);
						
                        // The header must carry the final physical name and the encryption choice
                        // before Header.Write below.
                        Header.SetFilename(condition, Filename);

						Stream = this.OpenInternal(FullPath, Mode, Rights, Share, Flags, Attributes);
						try
						{
							// Sizing the stream to the header length leaves a file that holds only
							// the header and no content, even when Create opened an existing file.
							Stream.SetLength(Header.GetLength());
							Header.Write(Stream);
						}
						catch (Exception)
						{
							// If sizing or writing the header fails, the file is deleted through
							// its handle before closing, so no headerless encrypted file remains.
							File.Delete(Stream);
							Stream.Close();
							throw;
						}
					}
					else
					{
						Stream = this.OpenInternal(FullPath, Mode, Rights, Share, Flags, Attributes);

						// Handles opened only for attributes or deletion return here. Their header
						// is not loaded and they are never added to _files, so OpenInternal and
						// header sharing do not see them.
						if (!rights.HasFlag(FileSystemRights.ReadData) && !rights.HasFlag(FileSystemRights.WriteData) && !rights.HasFlag(FileSystemRights.AppendData))
						{
							Log.FileSystem.Info(nameof(rights) + @"={" + rights + @"} ", null);
							return;
						}

						Header = EncryptionService.GetHeader(FullPath, Stream);

						// quickcheck for header length
                        if (DefaultRenteviaSettings.Instance.VolumeSettings.IsHighPerformanceModeEnabled)
                        {
                            // The header length must be a multiple of the minimum header length.
                            // If the minimum were 512, lengths 512 and 1024 would pass and 1000
                            // would throw InvalidHeaderLengthException.
                            var len = Header.GetLength();
						    if(len % EncryptionService.GetMinHeaderLength() != 0)
						    {
							    Log.FileSystem.Error("Calculated header length: " + len, null);
							    Log.FileSystem.Verbose("header core length: " + Header.RawPart.HeaderCoreLength);
							    Log.FileSystem.Verbose("header padding length: " + Header.RawPart.HeaderPaddingLength);
							    throw new InvalidHeaderLengthException();
						    }
                        }

						if (verifyAccess)
						{
							// The convenience constructor passes true, while the parent probe in
							// the create branch passes false.
							TestAccessAndUnlockFileKey();
						}
					}
                }
                else
                {
                    Stream = this.OpenInternal(FullPath, Mode, Rights, Share, Flags, Attributes);
                }

                // Registration is the last step, so other instances never find a handle whose
                // header is not yet in place.
                lock (StaticListLock)
                {
                    _files.Add(this);
                }
            }
            catch (Exception ex)
            {
                // Any failure closes whatever stream was opened. The instance was not registered,
                // because registration is the last statement in the try.
                if (Stream != null)
                {
                    Stream.Close();
                }
                Log.FileSystem.Warn(ex);
                throw;
            }
        }
        
        /// <summary>
        /// Decided once, from the extension of the path at first use, and cached in _encrypted.
        /// </summary>
        public override bool IsEncrypted
        {
            get
            {
                if (_encrypted == null)
                {
                    _encrypted = FilenameHelper.HasRenteviaExtension(FullPath);
                }
                return _encrypted.Value;
            }
        }

        public override string GetVirtualFilename()
        {
			if (!IsEncrypted)
			{
				return _filename;
			}

			// The display name is computed once and cached in VirtualFilename.
			if (VirtualFilename == null)
			{
				VirtualFilename = FilenameHelper.RemoveRenteviaAffixesIfRequired(_filename);
				// Only names that look like encoded strings are decoded. If decoding fails, the
				// name without affixes is kept, so the file still shows under a readable name.
				if (EncryptionService.IsEncryptedString(VirtualFilename))
				{
                    try
                    {
						VirtualFilename = EncryptionService.DecodeName(VirtualFilename, UserManagementService.CurrentUser);
					}
					catch (Exception ex)
					{
                        //ignore decoding errors ==> display those files without changing the path
						Log.FileSystem.Warn(ex);
					}
				}
			}

            return VirtualFilename;
        }

        /// <summary>
        /// Plain handles return the name unchanged. For encrypted ones the base result gets the
        /// exclude-from-sync prefix when the plain name requires it, and then the extension.
        /// </summary>
        public override string GetPhysicalFilename(string filename, bool? filenameEncrypted = null)
        {
            if (!IsEncrypted)
            {
                return filename;
            }

            var physicalFilename = base.GetPhysicalFilename(filename, filenameEncrypted);

            if (FilenameHelper.RequiresExcludeFromSyncPrefix(filename, _location, Attributes))
            {
                physicalFilename = FilenameHelper.AddExcludeFromSyncPrefix(physicalFilename);
            }

            return FilenameHelper.AddRenteviaExtension(physicalFilename);
        }

        /// <summary>
        /// Persists the in-memory header. originalLength is the header length before the caller
        /// changed it, because the content cipher starts right after the old header.
        /// </summary>
        private void ModifyHeader(uint originalLength)
        {
            var headerLength = Header.GetLength();

            // the header grew, so the content cipher has to be rewritten behind the new header
            if (headerLength > originalLength)
            {
                // A grown header no longer fits in front of the cipher, so the whole file is
                // rewritten through FailsafeModifyFile. The content cipher is taken from behind
                // the old header and written after the new one with one padding byte. The returned
                // pair gives the content lengths behind the old and the new header, and the stream
                // the helper returns replaces Stream.
                Stream = FileModificationHelper.FailsafeModifyFile(Stream, new FileModificationHelper.OpenParameters(Rights, Share, Flags, Attributes), FullPath, (originalFile, targetFile) =>
                {
                    var contentCipher = Header.GetContentCipher(originalFile);
                    Header.SetRandomPadding(1); // min 1 byte padding 
                    Header.SetPadding(1);
                    Header.WriteWithContentCipher(targetFile, contentCipher, new byte[1]); // 1 byte original Padding for compat reasons

                    return Tuple.Create(originalFile.Length - originalLength, targetFile.Length - headerLength);
                }, null, CancellationToken.None);
                return;
            }

            // The timestamps are read before writing, so a header-only change does not alter the
            // last-modified time the user sees. If they cannot be read, the new time stays.
            var originalModificationDate = File.GetFileSystemEntryInfo(FullPath);

            // Otherwise the header is written through the open stream without copying the content.
            Header.Write(Stream);

            // do not proceed with timestamp revert if we can't get the original one
            if (originalModificationDate == null)
            {
                return;
            }

            try
            {
                // A failed revert is only logged, because the header itself has already been
                // written.
                FileModificationHelper.RevertModificationDate(FullPath, originalModificationDate.LastModified);
            }
            catch (Exception ex)
            {
                Log.FileSystem.Warn("Modification date revert failed", ex);
            }
        }

        /// <summary>
        /// The header length is captured before base.SetKeyHolders changes the header, so
        /// ModifyHeader can tell whether it grew. The rename runs only after the new header is
        /// persisted.
        /// </summary>
        public override void SetKeyHolders(List<IKeyHolder> keyHolders)
        {
            // skip setting if there's nothing to change
            if (!Header.SetKeyHoldersRequired(keyHolders, UserManagementService.CurrentUser))
            {
                return;
            }

            var originalLength = Header.GetLength();

            base.SetKeyHolders(keyHolders);

            this.ModifyHeader(originalLength);
        
            if (HasEncryptedFilename)
            {
                this.RenameAfterFilenameKeyHolderChange();
            }
        }

        public void CloseFile(bool delay = false)
        {
            // With delay requested and the delayed handler enabled, the handle is handed over and
            // stays open and registered; nothing below runs.
            if(delay && SecFileDelayedCloseHandler.Current.Enabled)
            {
                SecFileDelayedCloseHandler.Current.DelayClose(this);
                return;
            }

            // Only writable handles can have pending extension state to settle or data to flush.
            if (Stream.CanWrite)
            {
                long fileSize;
                List<Range> ranges = null;

                // Rewrite pad data
                lock (_eofLength) // write only
                {
                    // The pending entry is read and removed in one locked step, so when several
                    // handles on the same path close, only the first writes the fill.
                    if (_eofLength.TryGetValue(FullPath, out fileSize))
                    {
                        // GetRanges(false) yields the runs of clear bits, which in this bitmap
                        // mark blocks not written since the file grew.
                        ranges = _blockCache[FullPath].GetRanges(false);
                        _eofLength.Remove(FullPath);
                        _blockCache.Remove(FullPath);
                    }
                }

                // write pad to disk
                if (ranges != null)
                {

                    var blockSize = Header.GetBlockSize();
                    foreach (var range in ranges)
                    {
                        // Each run is filled with zero plaintext through WriteFile, so those
                        // blocks get real cipher. padLength stops at the recorded length: block
                        // size 16, length 40 and a run starting at block 1 of two blocks give
                        // offset 16 and min(32, 24) = 24 bytes. The entry was removed above, so
                        // these writes no longer touch the bitmap.
                        var offset = range.Location * blockSize;
                        var padLength = Math.Min(range.Length * blockSize, fileSize - offset);
                        // The zero buffer is allocated once per run and reused for each chunk.
                        var provisionalBuffer = new byte[Math.Min(padLength, MaxTempBufferSize)];

                        while (padLength > 0)
                        {
                            var writeLen = (int)Math.Min(padLength, MaxTempBufferSize);

                            WriteFile(offset, provisionalBuffer, writeLen);
                            offset += writeLen;
                            padLength -= writeLen;
                        }
                    }
                }

                Stream.Flush();
            }

            // there used to be an issue where the network drive aquired locks which couldn't be released when the application is closed directly after the file closing. so wait for it to release.
            if (Path.IsNetworkDrive(FullPath))
            {
                // On network drives the close runs on a task and the caller waits at most 5
                // seconds. After a timeout the method goes on and marks the handle closed while
                // the close may still be running.
                Task.Factory.StartNew(PerformFastClosing).Wait(5000); //wait for a maximum of 5 seconds
            }
            else
            {
                Stream.Close();
            }

            // Both flags are set whichever close path ran.
            IsClosed = true;
            CanBeClosed = false;

            // Deregistration comes last. Because CloseFile removes from _files, callers that close
            // several handles work on snapshots of the list.
            try
            {
                lock (StaticListLock)
                {
                    _files.Remove(this);
                }
            }
            catch (Exception ex)
            {
                Log.FileSystem.Warn(ex);
            }
        }

        /// <summary>
        /// Returns the number of plaintext bytes copied into buffer starting at offset. For
        /// encrypted files it reads whole cipher blocks behind the header, decrypts them and then
        /// trims the result to the requested window.
        /// </summary>
        public int ReadFile(long offset, byte[] buffer, int bytesToRead)
        {
            // Replace Unencrypted Content with Plain Content
            if (!IsEncrypted)
            {
                // Plain files map offsets directly onto the stream.
                Stream.Seek(offset, SeekOrigin.Begin);
                return Stream.Read(buffer, 0, bytesToRead);
            }

            int blockSize = Header.GetBlockSize();

            // Bounds
            long eof = GetEndOfFile();

            // Check EOF
            if (eof == 0)
            {
                // An empty file has no blocks, so any read returns 0.
                return 0;
            }

            // max bis eof
            var upperBound = offset + bytesToRead - 1;
            // The last wanted byte is clamped to the last plaintext byte: offset 0, 20 bytes and
            // eof 100 give 19.
            if (upperBound >= eof)
            {
                upperBound = eof - 1;
            }

            // Check, if upper bound and eof are in the same block (special case)
            if ((eof - 1) / blockSize == upperBound / blockSize)
            {
                // When the range ends in the last block, the cipher padding stored after it is
                // included, so the padded block is read in full.
                upperBound += Header.RawPart.CipherPaddingLength;
            }

            // Block size 16, offset 0, 20 bytes and eof 100 give blockOffset 0, startBlock 0,
            // endBlock 1 and contentLength 32.
            int blockOffset = (int)(offset % blockSize);
            long startBlock = offset / blockSize;
            long endBlock = upperBound / blockSize;
            int contentLength = (int)Math.Max((endBlock - startBlock + 1) * blockSize, 0);

            // The cipher of startBlock begins right after the header.
            long bufOffset = Header.GetLength() + (startBlock * blockSize);

            // Decryption goes straight into the caller's buffer only if the request starts on a
            // block boundary and covers all whole blocks. In the example 20 < 32, so a 32-byte
            // scratch array is used.
            byte[] plainContent = bytesToRead >= contentLength && blockOffset == 0 ? buffer : new byte[contentLength];
            int originalLength;

            if (startBlock == endBlock)
            {
                var block = startBlock;

                if (!ReadFileFromCache(block, plainContent, out originalLength))
                {
                    byte[] cipherContent = new byte[blockSize];

                    Stream.Seek(bufOffset, SeekOrigin.Begin);
                    Stream.Read(cipherContent, 0, blockSize);

                    // Returns this block's plaintext length, which is shorter than the block size
                    // for the last block.
                    originalLength = DecryptFileContent(cipherContent, 0, plainContent, 0, block, eof);

                    // check if small read and cache plaintext
                    // nicht sinnvoll bei streamingapplikationen
                    // Read-Amplification kostet zwar aber dafür ist wahrscheinlich eine readfile operation die gleich danach kommt auch schon gecacht
                    if (bytesToRead < originalLength / 2)
                    {
                        // With a 16-byte block holding 16 plaintext bytes, a 7-byte read is cached
                        // and an 8-byte read is not.
                        WriteFileToCache(block, plainContent, originalLength);
                    }
                }
            }
            else
            {
                // All blocks of the range are read with one seek and one read, then decrypted
                // independently in parallel, each into its own slice of plainContent.
                var cipherContentLength = (int)Math.Max((endBlock - startBlock + 1) * blockSize, 0);
                var readTasks = new ConcurrentBag<int>();

                var cipherContent = new byte[cipherContentLength];

                Stream.Seek(bufOffset, SeekOrigin.Begin);
                Stream.Read(cipherContent, 0, cipherContentLength);

                try
                {
                    Parallel.For(startBlock, endBlock + 1, block =>
                        {
                            // redetermine buffer offset and length
                            var bufferOffset = (block - startBlock) * blockSize;

                            // Decrypt (if readable / cached) otherwise leave empty
                            var cachedBlock = new byte[blockSize];
                            // Each block checks the one-entry cache first. On a miss the out
                            // parameter leaves readLength at 0, so the += yields the decrypted
                            // length.
                            if (ReadFileFromCache(block, cachedBlock, out int readLength))
                            {
                                CommonUtils.CopyByteArrayTo(cachedBlock, 0, readLength, plainContent, (int)bufferOffset);
                            }
                            else
                            {
                                readLength += DecryptFileContent(cipherContent, (int)bufferOffset, plainContent, (int)bufferOffset, block, eof);
                            }

                            // track read length
                            readTasks.Add(readLength);
                        }
                    );
                }
                catch (AggregateException ex)
                {
                    // Every inner failure is logged, then the first one is rethrown, so callers
                    // see the original exception type rather than AggregateException.
                    foreach (var e in ex.InnerExceptions)
                    {
                        Log.FileSystem.Error(e);
                    }

                    throw ex.InnerException;
                }

                // The total is a sum, so the unordered bag of per-block lengths is enough.
                originalLength = readTasks.Sum();
            }

            // adjust remaining byte length in sourceBuffer
            if (originalLength >= blockOffset + bytesToRead)
            {
                // If the decrypted bytes cover blockOffset + bytesToRead, the full request is
                // returned; otherwise only what lies after blockOffset. 32 decrypted bytes,
                // blockOffset 0 and 20 requested give 20.
                originalLength = bytesToRead;
            }
            else
            {
                originalLength -= blockOffset;
            }

            // A copy is needed only when the scratch array was used.
            if (plainContent != buffer && originalLength > 0)
            {
                CommonUtils.CopyByteArrayTo(plainContent, blockOffset, originalLength, buffer, 0);
            }

            return originalLength; // read length
        }

        /// <summary>
        /// Decrypts one block from source into destination and returns its plaintext length. The
        /// last block holds eof minus its start: eof 40 and block size 16 make block 2 the last,
        /// with 8 bytes.
        /// </summary>
        private int DecryptFileContent(byte[] source, int sourceIndex, byte[] destination, int destinationIndex, long block, long eof)
        {
            int originalLength;
            var blockSize = Header.GetBlockSize();
            var lastBlock = (eof - 1) / blockSize;
            var contentLength = block == lastBlock ? (int)(eof - lastBlock * blockSize) : blockSize;

            // blocks behind the former end of file that have not been written yet contain no cipher
            var isUnwrittenBlock = false;
            lock (_eofLength)
            {
                // A block whose bit is still clear after a growth was never encrypted, so its
                // bytes on disk are not valid cipher. It is returned as zeros of the block's
                // content length.
                if (_eofLength.ContainsKey(FullPath) && !_blockCache[FullPath][(int)block])
                {
                    isUnwrittenBlock = true;
                }
            }

            if (isUnwrittenBlock)
            {
                CommonUtils.CopyByteArrayTo(new byte[contentLength], 0, contentLength, destination, destinationIndex);
                originalLength = contentLength;
            }
            else
            {
                // Only a last block shorter than the block size was encrypted with the header's
                // padding. Full blocks use none.
                var isOverlappingContent = block == lastBlock && contentLength != blockSize;
                var paddingMode = isOverlappingContent ? Header.GetPadding() : PaddingMode.None;

                try
                {
                    originalLength = CryptFileContent(source, sourceIndex, destination, destinationIndex, contentLength, block, paddingMode, CryptoStreamMode.Read);
                }
                catch (InvalidPaddingException ex)
                {
                    // padding error, file corrupt. Return an empty block
                    Log.FileSystem.Warn(ex);
                    // Bad padding marks the block as corrupt. Zeros are returned so the rest of
                    // the read still succeeds.
                    CommonUtils.CopyByteArrayTo(new byte[contentLength], 0, contentLength, destination, destinationIndex);
                    originalLength = contentLength;
                }
            }

            return originalLength;
        }

        /// <summary>
        /// A hit needs the stored key to equal the key for this block at the current stream length.
        /// At most buffer.Length bytes are copied, and that count is reported.
        /// </summary>
        private bool ReadFileFromCache(long blockNumber, byte[] buffer, out int length)
        {
            lock (_readLock)
            {
                if (_currentReadKey != null)
                {
                    CacheKey key = GetCacheKeyFor(blockNumber);
                    if (_currentReadKey.Equals(key))
                    {
                        length = _currentReadResult.Length;
                        if (buffer.Length < length)
                        {
                            length = buffer.Length;
                        }
                        CommonUtils.CopyByteArrayTo(_currentReadResult, 0, length, buffer, 0);
                        return true;
                    }
                }
                length = 0;
                return false;
            }
        }

        private void WriteFileToCache(long blockNumber, byte[] buffer, int count)
        {
            lock (_readLock)
            {
                _currentReadKey = GetCacheKeyFor(blockNumber);
                // A copy of the first count bytes is stored, so later changes to the caller's
                // buffer do not reach the cache.
                _currentReadResult = CommonUtils.CopyByteArrayTo(buffer, 0, count);
            }
        }

        private CacheKey GetCacheKeyFor(long blockNumber)
        {
            // Including Stream.Length makes every resize invalidate older entries.
            return CacheKey.From(blockNumber, this.Stream.Length);
        }

        private void ResetCache()
        {
            lock (_readLock)
            {
                _currentReadKey = null;
                _currentReadResult = null;
            }
        }

        /// <summary>
        /// Encrypts bytesToWrite bytes from input at a plaintext offset and writes the resulting
        /// cipher blocks. The return value is always bytesToWrite.
        /// </summary>
        public int WriteFile(long offset, byte[] input, int bytesToWrite)
        {
            // Replace Plain Content with Unencrypted Content
            if (!IsEncrypted)
            {
                Stream.Seek(offset, SeekOrigin.Begin);
                Stream.Write(input, 0, bytesToWrite);
                return bytesToWrite;
            }

            // Cached plaintext would be stale after this write.
            ResetCache();

            int blockSize = Header.GetBlockSize();

            long eof = GetEndOfFile();
            long startBlock = offset / blockSize;
            long endBlock = (offset + bytesToWrite - 1) / blockSize;
            // The last existing block; an empty file counts as block 0.
            long originalEndBlock = (eof == 0 ? 0 : eof - 1) / blockSize;

            // Check if we write after EOF 
            if (startBlock > originalEndBlock)
            {
                // Only a write that starts in a block past the last one extends the file here. eof
                // 20 and block size 16 make block 1 the last, so a write at offset 40 first grows
                // the file to 40 + bytesToWrite. Writes that start inside existing blocks leave
                // the length alone, which is why Crypt calls SetEndOfFile on its target before
                // each WriteFile.
                SetEndOfFile(offset + bytesToWrite);
            }

            int blockOffset = (int)(offset % blockSize);

            // Results are keyed by block number because parallel iterations finish in any order.
            var blockData = new ConcurrentDictionary<long, Tuple<int, byte[]>>();

            try
            {
                Parallel.For(startBlock, endBlock + 1, block =>
                    {
                        // only the first block may start inside the block
                        var positionInBlock = block == startBlock ? blockOffset : 0;
                        // Block size 16, offset 20 and 30 bytes cover blocks 1 to 3. Block 1 takes
                        // input 0..11 at position 4, block 2 takes input 12..27, and block 3 takes
                        // input 28..29.
                        var sourceIndex = block == startBlock ? 0 : (int)((block - startBlock) * blockSize - blockOffset);
                        var contentLength = Math.Min(blockSize - positionInBlock, bytesToWrite - sourceIndex);

                        var cipherBlock = new byte[blockSize];
                        // The array goes by ref because the result can exceed the block size and
                        // be replaced with a larger array, and that array is what gets stored.
                        var length = XorWriteSmallBlockPluginData(input, sourceIndex, ref cipherBlock, 0, block, positionInBlock, contentLength, eof);
                        blockData.TryAdd(block, Tuple.Create(length, cipherBlock));
                    }
                );
            }
            catch (AggregateException ex)
            {
                foreach (var e in ex.InnerExceptions)
                {
                    Log.FileSystem.Error(e);
                }

                throw ex.InnerException;
            }

            // Core: Calculate block positions and length of encrypted data
            long fileOffset = Header.GetLength() + (startBlock * blockSize);
            // The cipher of startBlock lands right after the header, and the blocks follow back to
            // back.
            Stream.Seek(fileOffset, SeekOrigin.Begin);

            using (var stream = new MemoryStream())
            {
                // Blocks are concatenated in block order, each with its actual length, so the
                // parallel encryption still ends in one ordered stream write.
                for (var i = startBlock; i <= endBlock; i++)
                {
                    var res = blockData[i];
                    stream.Write(res.Item2, 0, res.Item1);
                }

                byte[] bytes = stream.ToArray();
                Stream.Write(bytes, 0, (int)stream.Length);
            }

            // Gives other open handles on the same path this instance's Header, so they see the
            // length changes made by SetEndOfFile.
            BroadcastHeaderUpdateToAllOpenedFiles();
            return bytesToWrite;
        }

        /// <summary>
        /// Encrypts one block's share of a write into destination and returns the cipher byte
        /// count. If the write starts inside the block, or is short and ends before both the block
        /// end and eof, the block's current plaintext is read and merged around the new bytes, so
        /// the whole block can be re-encrypted.
        /// </summary>
        private int XorWriteSmallBlockPluginData(byte[] source, int sourceIndex, ref byte[] destination, int destinationIndex, long blockNumber, int blockOffset, int contentLength, long eof)
        {
            var blockSize = Header.GetBlockSize();
            // True when the write reaches or passes eof. Then no trailing old data needs keeping,
            // and a short block is encrypted as it is.
            var isOverlappingContent = blockNumber * blockSize + blockOffset + contentLength >= eof;
            var hasDataToWriteAtPosition = blockOffset > 0;
            var isSmallWriteWithoutFilePartData = !isOverlappingContent && blockOffset + contentLength < blockSize;
            var collectedDataBuffer = hasDataToWriteAtPosition || isSmallWriteWithoutFilePartData ? new MemoryStream() : null;

            // read and insert file content to fill a whole cipher block at file position of the filestream
            // modify content for decryption and encryption correctly
            if (hasDataToWriteAtPosition || isSmallWriteWithoutFilePartData)
            {
                var filePartData = new byte[blockSize];
                int filePartDataLength;

                // lock here so only one thread writes the cipher block while we do own modification stuff here
                lock (_lockRead)
                {
                    // ReadFile decrypts through the same header and stream. This read is why
                    // encrypted handles need ReadData whenever they have WriteData.
                    filePartDataLength = ReadFile(blockNumber * blockSize, filePartData, blockSize);
                }

                // read in data from file position to overlap to new cipher block as plain
                if (hasDataToWriteAtPosition)
                {
                    // Block size 16 with 16 old bytes, writing 3 bytes at position 4: old bytes
                    // 0..3, then the 3 new bytes, then old bytes 7..15, for 16 bytes in all.
                    collectedDataBuffer.Write(filePartData, 0, blockOffset);
                }

                // write new data to plain file content
                collectedDataBuffer.Write(source, sourceIndex, contentLength);

                // read and overlap old data to new cipher block as plain
                if (blockOffset + contentLength < filePartDataLength)
                {
                    collectedDataBuffer.Write(filePartData, blockOffset + contentLength, filePartDataLength - (blockOffset + contentLength));
                }

                source = collectedDataBuffer.ToArray();
                sourceIndex = 0;
                contentLength = source.Length;
            }

            // A full block is encrypted without padding; any shorter content uses the header's
            // padding mode.
            var paddingMode = contentLength == blockSize ? PaddingMode.None : Header.GetPadding(); // only overlap if content length matches block length. Better performance
            var length = CryptFileContent(source, sourceIndex, destination, destinationIndex, contentLength, blockNumber, paddingMode, CryptoStreamMode.Write);
            // With overlap support and padding, extra bytes are appended, each holding the count
            // itself: a count of 3 appends 3, 3, 3. The array grows when they do not fit.
            if (Header.AreOverlappingBytesSupported() && paddingMode != PaddingMode.None)
            {
                var destIndex = destinationIndex + length;
                var overlappingBytesLength = EncryptionHeader.GetOverlappingBytesLengthForFileLength(contentLength);

                if (overlappingBytesLength > 0)
                {
                    var destLength = (int)(destIndex + overlappingBytesLength);

                    if (destLength > destination.Length)
                    {
                        Array.Resize(ref destination, destLength);
                    }

                    // create overlapping bytes per iteration
                    for (var i = 0; i < overlappingBytesLength; i++)
                    {
                        destination[destIndex + i] = (byte)overlappingBytesLength;
                    }

                    length += (int)overlappingBytesLength;
                }
            }

            // If the path has pending extension state, this block's bit is set, and the bitmap
            // grows when the block lies past its end.
            lock (_eofLength)
            {
                // remember that this block has been written
                if (_eofLength.ContainsKey(FullPath))
                {
                    BitArray bits = _blockCache[FullPath];
                    if (bits.Length < blockNumber + 1)
                    {
                        bits.Length = (int)blockNumber + 1;
                    }

                    bits[(int)blockNumber] = true;
                }
            }

            return length;
        }

        /// <summary>
        /// Returns the plaintext length. For encrypted files the header overhead is subtracted from
        /// the stream length.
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
        /// Changes the plaintext length. A partial last block is encrypted with padding, so the
        /// block that becomes, or stops being, the last one is read before the resize and rewritten
        /// afterwards with its new length.
        /// </summary>
        public void SetEndOfFile(long length)
        {
            // Enc Off
            if (!IsEncrypted)
            {
                Stream.SetLength(length);
                return;
            }

            var blockSize = Header.GetBlockSize();
            ResetCache();

            // Enc On
            long oldLength = GetEndOfFile();

            // early exit, it does not change anything for EOF.
            if (length == oldLength)
            {
                return;
            }

            // Index of the last block for each length; an empty length counts as block 0.
            long oldEof = (oldLength == 0 ? 0 : oldLength - 1) / blockSize;
            long newEof = (length == 0 ? 0 : length - 1) / blockSize;

            bool modReminderOld = oldLength % blockSize > 0;
            bool modReminderNew = length % blockSize > 0;

            long lastOffset = 0;
            int lastLength = 0;
            var lastBuffer = new byte[blockSize];

            // Shrinking from 40 to 20 with block size 16 leaves block 1 with 4 bytes, so 4 bytes
            // are rewritten at offset 16.
            if (length < oldLength)
            {
                if (modReminderNew)
                {
                    lastOffset = newEof;
                    lastLength = (int)(length % blockSize);
                }
            }
            else
            {
                // Growing from 20 to 40: old block 1 held 4 bytes and now lies fully inside, so 16
                // bytes are rewritten at offset 16 without padding. Growing from 20 to 30 rewrites
                // 30 % 16 = 14 bytes. An old length on a block boundary needs no rewrite.
                if (modReminderOld)
                {
                    lastOffset = oldEof;
                    if ((oldEof + 1) * blockSize <= length)
                    {
                        lastLength = blockSize;
                    }
                    else
                    {
                        lastLength = (int)(length % blockSize);
                    }
                }
            }

            if (lastLength > 0)
            {
                // The block is read before the resize, while its padding still matches the old
                // length. lastBuffer starts zeroed, so bytes past the old end are rewritten as
                // zeros.
                ReadFile(lastOffset * blockSize, lastBuffer, blockSize);
            }

            // The header's length field and the stream size are updated before the rewrite,
            // because WriteFile and decryption both rely on GetEndOfFile.
            Header.SetFileLength(Stream, length);
            // Set new stream length
            long requiredLength = Header.GetOverhead() + length;
            Stream.SetLength(requiredLength);
            BroadcastHeaderUpdateToAllOpenedFiles();

            if (lastLength > 0)
            {
                WriteFile(lastOffset * blockSize, lastBuffer, lastLength);
            }

            // Bookkeeping runs after the rewrite. An existing entry gets the new length and a
            // bitmap resized to the new block count. A first growth creates an entry with bits set
            // for all old blocks: 20 to 40 gives three bits, with blocks 0 and 1 set and block 2
            // clear. Shrinking without an entry creates none, and an empty old file sets no bits.
            lock (_eofLength)
            {
                if (_eofLength.ContainsKey(FullPath))
                {
                    _eofLength[FullPath] = length;
                    _blockCache[FullPath].Length = (int)newEof + 1;
                }
                if (!_eofLength.ContainsKey(FullPath) && length > oldLength)
                {
                    _eofLength[FullPath] = length;
                    BitArray bits = new BitArray((int)newEof + 1);
                    if (oldLength > 0)
                    {
                        for (long i = 0; i <= oldEof; i++)
                        {
                            bits[(int)i] = true;
                        }
                    }

                    _blockCache[FullPath] = bits;
                }
            }
        }

        public void FlushFile(bool flushToDisk = false)
        {
            // Handles without a stream or without write access are skipped. flushToDisk is passed
            // through to the stream.
            if (Stream != null && Stream.CanWrite)
            {
                Stream.Flush(flushToDisk);
            }
        }

        public override void SetAttributesAndFileTime(FileAttributes attributes, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime)
        {
            // Without the WriteAttributes right the call returns without changing anything.
            if (!Rights.HasFlag(FileSystemRights.WriteAttributes))
            {
                // do not use filehandler for write access, if we only have rights for read access
                return;
            }

            File.SetAttributesAndFileTime(Stream, attributes, creationTime, lastAccessTime, lastWriteTime);
        }

        /// <summary>
        /// Copies this file to newPath, converting between plain and encrypted form as needed, then
        /// switches this instance over to the new file.
        /// </summary>
        public override void Crypt(string newPath, bool forceEncrypt, bool forceDecrypt, bool delayDelete = false, bool recursive = true, SecFile newFile = null, IProgress<ByteProgress> progress = null, CancellationToken cancellationToken = default)
        {
            try
            {
                // Records whether either force flag was passed before the flags are normalized
                // below.
                var removeRenteviaAffixes = forceEncrypt || forceDecrypt;
                // Encryption applies only to a plain file that is forced, or that goes into an
                // encrypted parent without a forced decrypt. Decryption applies only to an
                // encrypted file with a forced decrypt. A plain file with no flags moving into an
                // encrypted parent is therefore encrypted.
                forceEncrypt = !IsEncrypted && (forceEncrypt || EncryptionService.IsEncryptedParent(newPath) && !forceDecrypt);
                forceDecrypt = IsEncrypted && forceDecrypt;

                // Timestamps and attributes are taken before copying, so the target can get the
                // source's values.
                var info = File.GetFileSystemEntryInfo(FullPath);
                if (info == null)
                {
                    throw new FileNotFoundException();
                }

                var buffer = new byte[4 * 1024 * 1024];
                long offset = 0;

                // Crypt / Decrypt
                if (forceEncrypt | forceDecrypt)
                {
                    // The extension of the target name is adjusted to match the target's form.
                    if (IsEncrypted && FilenameHelper.HasRenteviaExtension(newPath))
                    {
                        newPath = FilenameHelper.RemoveRenteviaAffixesIfRequired(newPath);
                    }
                    else if (!IsEncrypted && !FilenameHelper.HasRenteviaExtension(newPath))
                    {
                        newPath = FilenameHelper.AddRenteviaExtensionToPath(newPath);
                    }


                    var createNewFile = false;
                    var swapTempFile = false;

                    // A target supplied by the caller stays open; only a target created here is
                    // closed in finally.
                    if (newFile == null)
                    {
                        newFile = new SecFile(newPath, _location, FileMode.Create, FileSystemRights.ReadWrite, FileShare.ReadWriteDelete);
                        createNewFile = true;
                    }

                    try
                    {
                        ByteProgress sizeProgress = null;

                        if (progress != null)
                        {
                            var fileSize = GetEndOfFile();
                            sizeProgress = new ByteProgress { Total = fileSize };
                        }

                        int read;

                        // ReadFile yields plaintext, and the target's WriteFile encrypts or not
                        // according to its own extension. The loop ends on a zero-length read.
                        while ((read = ReadFile(offset, buffer, buffer.Length)) > 0)
                        {
                            // Write file to disk
                            newFile.SetEndOfFile(offset + read);
                            // Extending first means each chunk is written inside the target's
                            // current length.
                            newFile.WriteFile(offset, buffer, read);
                            offset += read;

                            if (progress != null)
                            {
                                sizeProgress.Current = offset;
                                progress.Report(sizeProgress.Clone());
                            }

                            // Cancellation is checked after each chunk. The target keeps the bytes
                            // written so far and the source is not deleted.
                            cancellationToken.ThrowIfCancellationRequested();
                        }

                        newFile.SetAttributesAndFileTime(info.Attributes, info.Created, info.LastAccessed, info.LastModified);
                        if (!delayDelete)
                        {
                            // The source is deleted through its handle unless delayDelete is set;
                            // the instance then takes the target's path.
                            File.Delete(Stream);
                        }

                        FullPath = newFile.FullPath;
                        swapTempFile = true;
                    }
                    finally
                    {
                        if (createNewFile)
                        {
                            newFile.CloseFile(false);
                        }

                        // Only after success is Stream reopened on the new path with the old
                        // rights and share, and the instance re-registered.
                        if (swapTempFile)
                        {
                            Stream.Close();
                            lock (StaticListLock)
                            {
                                _files.Remove(this);
                            }
                            Stream = OpenInternal(FullPath, FileMode.Open, Rights, Share, Flags, Attributes);
                            lock (StaticListLock)
                            {
                                _files.Add(this);
                            }
                        }
                    }
                }
                else if (removeRenteviaAffixes && !Path.GetDirectoryName(FullPath).CaseInsensitiveEquals(Path.GetDirectoryName(newPath)))
                {
                    // With no form change but a force flag and a different directory, the raw
                    // bytes are copied unchanged. FullPath points at the copy afterwards, while
                    // Stream stays on the source.
                    using (var newFileProcessor = OpenInternal(newPath, FileMode.Create, FileSystemRights.ReadWrite, FileShare.ReadWriteDelete, FileFlags.None, FileAttributes.Normal))
                    {
                        Stream.Seek(0, SeekOrigin.Begin);
                        int read;
                        while ((read = Stream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            newFileProcessor.Write(buffer, 0, read);
                            offset += read;
                        }
                        newFileProcessor.Flush();

                        File.SetAttributesAndFileTime(newFileProcessor, info.Attributes, info.Created, info.LastAccessed, info.LastModified);
                    }
                    FullPath = newPath;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        // only called from smb / nfs folder move. Rename uses path setter
        public override void RenameOrMove(string newPath)
        {
            // The directory comparison is case-sensitive. A plain file moving into an encrypted
            // parent elsewhere is handed to Crypt, which also encrypts it.
            var sameParent = Path.GetDirectoryName(FullPath).Equals(Path.GetDirectoryName(newPath));
            var movingToEncryptedParent = !IsEncrypted && EncryptionService.IsEncryptedParent(newPath);

            if (!sameParent && movingToEncryptedParent)
            {
                // in this case Rentevia crypt method will rename/move the file
                Crypt(newPath, true, false, false);
                return;
            }

            // Close all targetfile fs / hack for encoded files
            if (Path.Exists(newPath))
            {
                // close operation must be done for such files not just if we rename or move files over them in order for example 2 files stored in the operating system cache system 
                // have not the same length and we can't open the file correctly and read correct bytes
                List<SecFile> elementsToClose;
                // A snapshot is taken under the lock because CloseFile removes entries from
                // _files.
                lock (StaticListLock)
                {
                    elementsToClose = _files.Where(f => f.FullPath.Equals(newPath, StringComparison.Ordinal)).ToList();
                }

               foreach(var element in elementsToClose)
                {
                    element.CloseFile();
                }
            }

            // if there is one or more pending close operations for this file, trigger it first before moving the file
            SecFileDelayedCloseHandler.Current.PerformClose(FullPath, FileSystemRights.Read, FileShare.None);
            // if there is one or more pending close operations for target path, trigger it first before moving the file
            SecFileDelayedCloseHandler.Current.PerformClose(newPath, FileSystemRights.Read, FileShare.None);

            // With a readable open stream the move can go through the handle; otherwise it goes by
            // path.
            bool hasOpenReadFile = Stream != null && Stream.CanRead;

            if (hasOpenReadFile)
            {
                if (Rights.HasFlag(FileSystemRights.Delete))
                {
                    if (Path.IsSameDrive(FullPath, newPath))
                    {
                        if (HasModernApiSupport(FullPath))
                        {
                            try
                            {
                                // The handle-based move needs the Delete right, the same drive and
                                // a location that allows the modern API; the stream stays open.
                                File.Move(Stream, newPath);
                            }
                            catch (NotSameDeviceException)
                            {
                                // legacy scenario: two operating system network sessions. maybe one for each unc hostname and user. extra mount location
                                this.MoveWithoutModernApi(newPath, hasOpenReadFile);
                            }
                        }
                        else
                        {
                            this.MoveWithoutModernApi(newPath, hasOpenReadFile);
                        }
                    }
                    else
                    {
                        this.MoveWithoutModernApi(newPath, hasOpenReadFile);
                    }
                }
                else
                {
                    this.MoveWithoutModernApi(newPath, hasOpenReadFile);
                }
            }
            else
            {
                this.MoveWithoutModernApi(newPath, hasOpenReadFile);
            }

            // The name before the path change is kept, to see whether the move changed the file
            // name.
            var originalFilename = _filename;
            FullPath = newPath;

            // on network shares filenames don't get encrypted when they are about to rename because the operation is done by the third party without containing any rentevia logic
            // resolve this by here checking if the filename now contains a rentevia extension and then encrypt it inside the header
            if (IsEncrypted && originalFilename != _filename && Stream != null && Stream.CanWrite && !Path.IsNetworkDrive(FullPath))
            {
                // Only writable local handles of encrypted files whose name changed get the new
                // name written into the header. A failure is only logged, so the move stands.
                try
                {
                    var originalLength = Header.GetLength();
                    Header.SetFilename(HasEncryptedFilename, _filename);
                    this.ModifyHeader(originalLength);
                }
                catch (Exception ex)
                {
                    Log.FileSystem.Warn("Filename encryption after rename failed", ex);
                }
            }
        }

        /// <summary>
        /// Paths outside any known desktop location count as supporting the modern API.
        /// </summary>
        private static bool HasModernApiSupport(string path)
        {
            var location = DesktopLocationManager.Instance.GetValidDesktopLocationForPhysicalPath(path);
            return location == null || location.ModernFileApiSupported;
        }

        /// <summary>
        /// Closes the stream around a path-based move and reopens it at the new path with the same
        /// rights. The move may replace an existing target and may copy across volumes.
        /// </summary>
        private void MoveWithoutModernApi(string newPath, bool hasOpenReadFile)
        {
            if (hasOpenReadFile)
            {
                Stream.Close();
            }

            File.Move(FullPath, newPath, MoveFileOptions.ReplaceExisting | MoveFileOptions.CopyAllowed | MoveFileOptions.WriteThrough);

            if (hasOpenReadFile)
            {
                Stream = OpenInternal(newPath, FileMode.Open, Rights, Share, Flags, Attributes);
            }
        }

        /// <summary>
        /// In read mode with padding, the cipher padding length is added so the padded tail is
        /// consumed. Each block gets its own IV, derived from the header IV, the block number and
        /// the file key, which is what lets blocks be processed independently and in parallel.
        /// </summary>
        private int CryptFileContent(byte[] source, int sourceIndex, byte[] destination, int destinationIndex, int length, long block, PaddingMode paddingMode, CryptoStreamMode mode)
        {
            // Add padding only if enabled
            if (mode == CryptoStreamMode.Read && paddingMode != PaddingMode.None)
            {
                length += (int)Header.RawPart.CipherPaddingLength;
            }

            var engineIv = HashUtils.SetIVec(Header.Iv, (ulong)block, Header.FileKey.ForEncryption);
            var engine = EncryptionService.GetAesCryptoProvider(Header.FileKey, engineIv, Header.GetMode(), paddingMode);
            return engine.Crypt(source, sourceIndex, destination, destinationIndex, length, mode);
        }

        /// <summary>
        /// Assigns this same Header object to every other registered instance with an equal path.
        /// Unregistered instances do not receive it.
        /// </summary>
        private void BroadcastHeaderUpdateToAllOpenedFiles()
        {
            lock (StaticListLock)
            {
                foreach (SecFile file in _files)
                {
                    if (!ReferenceEquals(file, this))
                    {
                        if (file.FullPath.Equals(FullPath))
                        {
                            file.Header = Header;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens a stream after clearing handles that could conflict. Pending delayed closes for
        /// the path go first. Then registered instances in the same directory are closed if they
        /// match any of three rules: an encrypted handle on the same path; a closable handle on the
        /// same path lacking WriteAttributes when the new open asks for it; or a closable handle on
        /// another path that lacks WriteData and whose share flags do not include ReadWrite |
        /// Write.
        /// </summary>
        private FileStream OpenInternal(string path, FileMode mode, FileSystemRights rights, FileShare share, FileFlags flags, FileAttributes attributes)
        {
            SecFileDelayedCloseHandler.Current.PerformClose(path, rights, share);

            List<SecFile> filesToClose;
            lock (StaticListLock)
            {
                filesToClose = _files.Where(file =>
                {
                    return (
                          (file.IsEncrypted && path.Equals(file.FullPath))
                          || file.CanBeClosed && rights.HasFlag(FileSystemRights.WriteAttributes) && !file.Rights.HasFlag(FileSystemRights.WriteAttributes) && path.Equals(file.FullPath)
                          || file.CanBeClosed && (!file.Rights.HasFlag(FileSystemRights.WriteData) && !file.Share.HasFlag(FileShare.ReadWrite | FileShare.Write))
                              && !path.Equals(file.FullPath)
                          ) && Path.GetDirectoryName(path).Equals(Path.GetDirectoryName(file.FullPath)); // only close handles of the same diskstate / netsessions
                }

                    ).ToList();
            }
            // The handles are closed after the lock is released, from the snapshot, because
            // CloseFile takes the lock and removes entries from _files.
            foreach (SecFile file in filesToClose)
            {
                file.CloseFile();
                Log.FileSystem.Info("Closing file as the rule preventing this operation pertains.", null);
            }

            FileStream fileStream;

            try
            {
                fileStream = File.Open(path, mode, rights, share, flags, attributes);
            }
            catch (Fenvivia.Common.IO.SharingViolationException ex)
            {
                // On a sharing violation the pending delayed handles are listed for the log, their
                // closes for this path are forced with broad parameters, and the open is retried
                // once. A second failure propagates to the caller.
                List<SecFile> tempFiles = SecFileDelayedCloseHandler.Current.ToList();
                SecFileDelayedCloseHandler.Current.PerformClose(path, FileSystemRights.Read, FileShare.None);
                fileStream = File.Open(path, mode, rights, share, flags, attributes);

                Log.FileSystem.Warn("SharingViolation Fix", null);
                Log.FileSystem.Warn(@"Rights: " + rights, null);
                Log.FileSystem.Warn(@"Share: " + share, null);
                Log.FileSystem.Warn("Files still open generated by our framework:", null);
                foreach (SecFile f in tempFiles)
                {
                    Log.FileSystem.Warn(string.Format("[Path={0}, Rights={1}, Share={2}]", f.FullPath, f.Rights, f.Share), null);
                }

                Log.FileSystem.Warn(ex);
            }

            return fileStream;
        }

        public override void Dispose()
        {
            // Dispose closes at once, never delayed.
            CloseFile();
        }

        /// <summary>
        /// AppendData on an encrypted file becomes AppendData | WriteData | ReadData. ReadData
        /// follows WriteData because partial block writes decrypt the existing block first.
        /// Creating an encrypted file always gains both WriteData and ReadData.
        /// </summary>
        public static FileSystemRights CalculateFileSystemRights(FileMode mode, FileSystemRights rights, bool isEncrypted)
        {
            FileSystemRights internalRights = rights;
            if (rights.HasFlag(FileSystemRights.AppendData))
            {
                internalRights |= FileSystemRights.WriteData;
            }
            if (isEncrypted)
            {
                if (mode == FileMode.Create || mode == FileMode.CreateNew)
                {
                    // for filename encryption we have to read and modify the content cipher on textfile creation
                    internalRights |= FileSystemRights.WriteData;
                }
                if (internalRights.HasFlag(FileSystemRights.WriteData))
                {
                    internalRights |= FileSystemRights.ReadData;
                }
            }
            return internalRights;
        }

        public static FileShare CalculateFileShare(FileShare share, bool isEncrypted)
        {
            // Encrypted handles always let other handles read the file.
            if (isEncrypted)
            {
                // workaround for .NET RandomAccessFile unable to open fs files opened by processor, but works if open by file.open first.
                return share | FileShare.Read;
            }
            return share;
        }

        /// <summary>
        /// Method invoked from a task in order not to block the calling context. 
        /// </summary>
        private void PerformFastClosing()
        {
            // Runs on a pool task started by CloseFile for network paths.
            Stream.Close();
        }
    }
}
