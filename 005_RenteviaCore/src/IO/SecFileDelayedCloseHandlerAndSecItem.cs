using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Rentevia.Core.Events;
using Rentevia.Encryption;
using Fenvivia.Common;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Serialization;
using FileAccess = System.IO.FileAccess;

namespace Rentevia.Core.IO
{
    /// <summary>
    /// Singleton that keeps recently released SecFile handles open for about a second, so a quick
    /// reopen of the same path can reuse the handle instead of opening the file again.
    /// </summary>
    public class SecFileDelayedCloseHandler
    {
        private static SecFileDelayedCloseHandler current;
        private Task task;
        private static CancellationTokenSource tokenSource;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool enabled;

        public bool Enabled { get => enabled; set => enabled = value; }

        private readonly List<KeyValuePair<SecFile, DateTime>> openedFiles = new List<KeyValuePair<SecFile, DateTime>>();

        /// <summary>
        /// Lazy creation without a lock, so two threads calling this at the same time can each
        /// build an instance.
        /// </summary>
        public static SecFileDelayedCloseHandler Current => current ?? (current = new SecFileDelayedCloseHandler());

        private readonly ManualResetEvent runner = new ManualResetEvent(false);

        private SecFileDelayedCloseHandler()
        {
            // The token source is static, so every instance built here replaces the one an earlier
            // instance's loop checks.
            tokenSource = new CancellationTokenSource();
            task = Task.Factory.StartNew(Run, TaskCreationOptions.LongRunning);
        }

        ~SecFileDelayedCloseHandler()
        {
            // Cancelling only stops the loop at its next check. If the loop is blocked in WaitOne
            // on an empty list, it stays parked.
            if (task != null)
            {
                tokenSource.Cancel();
                task = null;
            }
            lock (openedFiles)
            {
                foreach (var openedFile in openedFiles)
                {
                    openedFile.Key.CloseFile(false);
                }
                openedFiles.Clear();
            }
        }

        public void DelayClose(SecFile secFile)
        {
            // A stream that can neither read nor write is logged and dropped rather than queued.
            // It is never closed here and never added to the list.
            var needsToThrow = !secFile.Stream.CanRead && !secFile.Stream.CanWrite;
            if (needsToThrow)
            {
                var builder = new StringBuilder("FS:write/read exception");
                builder.AppendLine(string.Format("Filename: {0}", secFile.FullPath));
                builder.AppendLine(string.Format("Rights: {0}", secFile.Rights));
                builder.AppendLine(string.Format("Share: {0}", secFile.Share));
                Log.FileSystem.Error(builder.ToString());
                return;
            }
            var openedFileDate = DateTime.UtcNow;
            // Handles opened with Delete rights get their timestamp pushed one second ahead, so
            // they live about two seconds instead of one. For example, added at 10:00:00.000, they
            // expire after 10:00:02.000.
            var needsExtraTime = (secFile.Rights & FileSystemRights.Delete) == FileSystemRights.Delete;
            if (needsExtraTime)
            {
                openedFileDate = openedFileDate.AddMilliseconds(1000);
            }
            lock (openedFiles)
            {
                // Expired entries are purged before adding, so the list does not grow between
                // ticks of the background loop.
                RemoveExpiredEntries();
                openedFiles.Add(new KeyValuePair<SecFile, DateTime>(secFile, openedFileDate));
                // Wakes the background loop if it is parked on an empty list. The check avoids a
                // redundant Set.
                if (!runner.WaitOne(0))
                {
                    runner.Set();
                }
            }
        }

        /// <summary>
        /// Closes every cached handle under path (or all of them when path is null) whose rights
        /// and share would conflict with a new open using the given rights and share. Handles that
        /// do not conflict stay cached.
        /// </summary>
        public void PerformClose(string path = null, FileSystemRights rights = FileSystemRights.Read,
            FileShare share = FileShare.None)
        {
            lock (openedFiles)
            {
                var removerList = new List<KeyValuePair<SecFile, DateTime>>();
                foreach (var openedFile in openedFiles)
                {
                    if (path != null && !Path.IsParentOrEqual(path, openedFile.Key.FullPath))
                        continue;
                    var conflict = IOUtils.IsHandleConflict(openedFile.Key.Rights, rights, openedFile.Key.Share,
                        share);
                    if (conflict)
                    {
                        removerList.Add(openedFile);
                    }
                }
                // Removal is collected first and done after the loop, because removing from a List
                // while enumerating it throws.
                foreach (var keyValuePair in removerList)
                {
                    keyValuePair.Key.CloseFile(false);
                    openedFiles.Remove(keyValuePair);
                }
            }
        }

        /// <summary>
        /// Returns a cached handle for path whose rights include every bit of minimumRights and
        /// takes it off the list. Returns null when none matches. The path comparison ignores case.
        /// </summary>
        public SecFile GetAndRemove(string path, FileSystemRights minimumRights)
        {
            lock (openedFiles)
            {
                var element = openedFiles.FirstOrDefault(
                    pair =>
                        pair.Key.FullPath.CaseInsensitiveEquals(path) &&
                        (pair.Key.Rights & minimumRights) == minimumRights);
                // A default pair has a null key, so comparing with it means "nothing found". Only
                // a real match is removed.
                if (!element.Equals(new KeyValuePair<SecFile, DateTime>()))
                {
                    openedFiles.Remove(element);
                }
                return element.Key;
            }
        }

        /// <summary>
        /// Unlike the overload above, this needs the exact rights and share that SecFile would
        /// compute for a fresh open with these arguments, not just a superset of them.
        /// </summary>
        public SecFile GetAndRemove(string path, FileSystemRights rights, FileShare share)
        {
            lock (openedFiles)
            {
                var element = new KeyValuePair<SecFile, DateTime>();
                foreach (var pair in openedFiles)
                {
                    // Rights and share are computed per entry because the result depends on that
                    // entry's mode and encryption state.
                    var rightsForFile = SecFile.CalculateFileSystemRights(pair.Key.Mode, rights, pair.Key.IsEncrypted);
                    var shareForFile = SecFile.CalculateFileShare(share, pair.Key.IsEncrypted);
                    if (pair.Key.FullPath.CaseInsensitiveEquals(path) && pair.Key.Rights == rightsForFile &&
                        pair.Key.Share == shareForFile)
                    {
                        element = pair;
                        break;
                    }
                }
                if (!element.Equals(new KeyValuePair<SecFile, DateTime>()))
                {
                    openedFiles.Remove(element);
                }
                return element.Key;
            }
        }

        /// <summary>
        /// Returns a snapshot copy, so callers can enumerate it without holding the lock.
        /// </summary>
        public List<SecFile> ToList()
        {
            lock (openedFiles)
            {
                return openedFiles.Select(pair => pair.Key).ToList();
            }
        }

        private void Run()
        {
            try
            {
                while (!tokenSource.IsCancellationRequested)
                {
                    // Count is read and the event reset under the lock DelayClose adds under, so
                    // a file added after the check is caught by the Set in DelayClose.
                    bool isEmpty;
                    lock (openedFiles)
                    {
                        isEmpty = openedFiles.Count == 0;
                        if (isEmpty)
                        {
                            runner.Reset();
                        }
                    }
                    if (isEmpty)
                    {
                        runner.WaitOne();
                    }
                    lock (openedFiles)
                    {
                        RemoveExpiredEntries();
                    }
                    // Polls once per second. Entries can therefore stay open for up to about one
                    // extra second past their expiry.
                    Task.Delay(1000).Wait();
                }
            }
            catch (Exception ex)
            {
                Log.FileSystem.Warn(ex);
            }
        }

        /// <remarks>Has to be called in locked section.</remarks>
        private void RemoveExpiredEntries()
        {
            var removerList = new List<KeyValuePair<SecFile, DateTime>>();
            foreach (var openedFile in openedFiles)
            {
                var openFileDate = openedFile.Value;
                var now = DateTime.UtcNow;
                // Lifetime is one second from the stored date. An entry added at t=0 is closed on
                // the first pass after t=1s.
                var expirationDate = openFileDate.AddMilliseconds(1000);
                if (expirationDate >= now)
                    continue;
                openedFile.Key.CloseFile(false);
                removerList.Add(openedFile);
            }
            // RemoveAll with Contains runs in O(n·m) time. That is acceptable for the small lists
            // this cache holds.
            openedFiles.RemoveAll(removerList.Contains);
        }
    }

    /// <summary>
    /// Common base for encrypted or plain files and folders. It keeps the path split into directory
    /// and filename, and holds the header that carries the key holders.
    /// </summary>
    public abstract class SecItem : IDisposable
    {
        protected readonly RenteviaCore Core;

        protected string DirPath;

        public IHeader Header;

        public FileMode Mode;

        /// <summary>
        /// Gets a value indicating whether this instance is encrypted.
        /// </summary>
        /// <returns><c>true</c> if this instance is encrypted; otherwise, <c>false</c>.</returns>
        public abstract bool IsEncrypted { get; }

        protected string VirtualFilename;

        /// <summary>
        /// Assign through FullPath so that DirPath and _filename stay in sync with it.
        /// </summary>
        protected string _fullPath;

        /// <summary>
        /// The cached information if this item is encrypted.
        /// </summary>
        protected bool? _encrypted;

        public abstract void Dispose();

        /// <summary>
        /// Gets the virtual filename. If IsEncrypted is false equal to Filename otherwise Filename decrypted.
        /// </summary>
        /// <returns>The virtual filename.</returns>
        public abstract string GetVirtualFilename();

        /// <exception cref="IOException">The specified path, file name, or both exceed the system-defined maximum
        ///     length. For example, for paths, if the specified path exceeds 248 characters
        ///     and for file names, if the file name exceeds 260 characters.</exception>
        /// <exception cref="NotSupportedException"><paramref name="path" /> points to a file and <see cref="P:Fenvivia.Common.IO.FileMode.Create" />,
        ///            <see cref="P:Fenvivia.Common.IO.FileMode.OpenOrCreate" /> or <see cref="P:Fenvivia.Common.IO.FileMode.CreateNew" /> have been supplied as mode.</exception>
        /// <exception cref="FileNotFoundException">Could not find file: path for cryption</exception>
        /// <exception cref="UnauthorizedAccessException">Could not remove file: forced decryption on destination path caused an exception</exception>
        public abstract void Crypt(string newPath, bool forceEncrypt, bool forceDecrypt,
            bool delayDelete = false, bool recursive = true, SecFile newFile = null,
            IProgress<ByteProgress> progress = null,
            CancellationToken cancellationToken = default(CancellationToken));

        /// <exception cref="NotSupportedException">path points to a file and <see cref="P:Fenvivia.Common.IO.FileMode.Create" />, <see cref="P:Fenvivia.Common.IO.FileMode.OpenOrCreate" /> or <see cref="P:Fenvivia.Common.IO.FileMode.CreateNew" /> have been supplied as mode.</exception>
        public abstract void RenameOrMove(string newPath);

        public abstract void SetAttributesAndFileTime(FileAttributes attributes, DateTime creationTime,
            DateTime lastAccessTime, DateTime lastWriteTime);

        /// <summary>
        /// Sets DirPath and _filename from the path itself, so these describe the physical
        /// (possibly encrypted) name.
        /// </summary>
        public SecItem(string path, FileMode mode, RenteviaCore core)
        {
            this._fullPath = path;
            this.Mode = mode;
            Core = core;
            DirPath = Path.GetDirectoryName(path);
            _filename = Path.GetFileName(path);
        }

        public string FullPath
        {
            get
            {
                return _fullPath;
            }
            set
            {
                _fullPath = value;
                DirPath = Path.GetDirectoryName(_fullPath);
                _filename = Path.GetFileName(_fullPath);
            }
        }

        protected string _filename;

        public string Filename
        {
            get
            {
                return _filename;
            }
        }

        public bool HasEncryptedFilename => EncryptionService.IsEncryptedFilename(Filename, Core.EncryptionService);

        /// <summary>
        /// Plain items always return the name unchanged. For encrypted items, null for
        /// filenameEncrypted keeps the current state of the on-disk name, true forces encoding, and
        /// false never encodes.
        /// </summary>
        public virtual string GetPhysicalFilename(string filename, bool? filenameEncrypted = null)
        {
            if (!IsEncrypted)
                return filename;
            var resultFilename = filename;
            var setFilenameEncrypted = filenameEncrypted == true;
            var currentFilenameEncryptionState = filenameEncrypted == null && HasEncryptedFilename;
            if (setFilenameEncrypted || currentFilenameEncryptionState)
            {
                resultFilename = Core.EncryptionService.EncodeName(filename,Core.CurrentUser, Header);
            }
            return resultFilename;
        }

        /// <exception cref="ArgumentException"><paramref name="keyHolders"/> is empty.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="keyHolders"/> is <c>null</c>.</exception>
        public virtual void SetKeyHolders(List<IKeyHolder> keyHolders)
        {
            Header.SetKeyHolders(keyHolders, Core.CurrentUser);
            // The header is given the name re-encoded with the new key holders. That name must
            // then be applied on disk, for example by RenameAfterFilenameKeyHolderChange.
            Header.SetFilename(HasEncryptedFilename, GetPhysicalFilename(GetVirtualFilename()), null);
        }

        protected void RenameAfterFilenameKeyHolderChange()
        {
            var virtualFilename = GetVirtualFilename();
            var physicalFilename = GetPhysicalFilename(virtualFilename);
            // The name is rebuilt from the virtual name, so an encoded name is recomputed under
            // the current header.
            var newFullPath = Path.Combine(Path.GetDirectoryName(FullPath), physicalFilename);
            RenameOrMove(newFullPath);
        }

        protected void TestAccessAndUnlockFileKey()
        {
            // The access check comes before unlocking. If the user holds no key, it fails fast
            // with AccessDeniedException, and the key-holder ids are logged only when logging is
            // on.
            if (!Header.HasAccess(Core.CurrentUser))
            {
                if (Log.Enabled)
                {
                    Log.FileSystem.Warn(string.Format(p.es(1621396999), FullPath));
                    Log.FileSystem.Warn(p.es(1621397977));
                    foreach (var keyHolder in Core.CurrentUser.KeyHolders)
                    {
                        Log.FileSystem.Warn(keyHolder.Id);
                    }
                    Log.FileSystem.Warn(p.es(1621398010));
                    foreach (var key in Header.EncryptedFileKeys)
                    {
                        Log.FileSystem.Warn(key.KeyHolderId);
                    }
                }
                throw new AccessDeniedException();
            }
            // The file key is unlocked once and kept on the header. A crypto failure is turned
            // into AccessDeniedException.
            if (Header.FileKey == null)
            {
                try
                {
                    Header.Unlock(Core.CurrentUser);
                }
                catch (Fenvivia.Common.Cryptography.SecCryptoException ex)
                {
                    Log.FileSystem.Error(p.es(1621397990), ex.Message);
                    Log.FileSystem.Error(ex);
                    throw new AccessDeniedException();
                }
            }
        }

        /// <summary>
        /// Changes the filename encryption.
        /// </summary>
        /// <param name="encrypted">If set to <c>true</c> encrypts filename else decrypts filename.</param>
        /// <exception cref="NotSupportedException">path points to a file and <see cref="P:Fenvivia.Common.IO.FileMode.Create" />, <see cref="P:Fenvivia.Common.IO.FileMode.OpenOrCreate" /> or <see cref="P:Fenvivia.Common.IO.FileMode.CreateNew" /> have been supplied as mode.</exception>
        public void ChangeFilenameEncryption(bool encrypted)
        {
            // Does nothing for plain items, or when the name is already in the requested state.
            if (!IsEncrypted || encrypted == HasEncryptedFilename)
            {
                return;
            }
            var virtualFilename = GetVirtualFilename();
            var physicalFilename = GetPhysicalFilename(virtualFilename, encrypted);
            var newFullPath = Path.Combine(DirPath, physicalFilename);
            RenameOrMove(newFullPath);
        }

        public static SecItem GetWrite(string path, RenteviaCore core)
        {
            return Get(path, FileMode.Open, FileSystemRights.ReadAndWrite, FileShare.ReadAndWrite, FileFlags.None,
                FileAttributes.Normal, core);
        }

        /// <exception cref="ArgumentNullException"><paramref name="path"/> is <c>null</c></exception>
        /// <exception cref="ArgumentException">Value must not be empty for parameter <paramref name="path"/>.</exception>
        /// <exception cref="FileNotFoundException">Directory or file not found on disk: <paramref name="path"/></exception>
        /// <exception cref="FilenameTooLongException">Filename: <paramref name="path"/> is too long, maximum length of a masterpath is 177 characters</exception>
        /// <exception cref="Fenvivia.Common.Cryptography.SecCryptoException"></exception>
        public static SecItem GetRead(string path, RenteviaCore core)
        {
            return Get(path, FileMode.Open, FileSystemRights.Read, FileShare.ReadAndWrite,
                FileFlags.None, FileAttributes.Normal, core);
        }


        /// <exception cref="ArgumentNullException"><paramref name="path"/> is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentException">Value must not be empty for parameter <paramref name="path"/>.</exception>
        /// <exception cref="FileNotFoundException">Directory or file not found on disk: <paramref name="path"/></exception>
        /// <exception cref="FilenameTooLongException">Filename: <paramref name="path"/> is too long, maximum length of a masterpath is 177 characters</exception>
        /// <exception cref="Fenvivia.Common.Cryptography.SecCryptoException"></exception>
        public static SecItem Get(string path, FileMode mode, FileSystemRights rights, FileShare share,
            FileFlags flags, FileAttributes attributes, RenteviaCore core)
        {
            return Get(path, mode, rights, share, flags, attributes, true, core);
        }

        /// <exception cref="ArgumentNullException"><paramref name="path"/> is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentException">Value must not be empty for parameter <paramref name="path"/>.</exception>
        /// <exception cref="FileNotFoundException">Directory or file not found on disk: <paramref name="path"/></exception>
        /// <exception cref="FilenameTooLongException">Filename: <paramref name="path"/> is too long, maximum length of a masterpath is 177 characters</exception>
        /// <exception cref="Fenvivia.Common.Cryptography.SecCryptoException"></exception>
        public static SecItem Get(string path, FileMode mode, FileSystemRights rights, FileShare share,
            FileFlags flags, FileAttributes attributes, bool verifyAccess, RenteviaCore core)
        {
            // Directories are always opened with FileMode.Open, whatever mode the caller passed.
            // Only files get the caller's mode and flags.
            if (Directory.Exists(path))
            {
                return new SecDirectory(path, FileMode.Open, rights, share, attributes, false, false,
                    verifyAccess, core);
            }
            if (File.Exists(path))
            {
                return new SecFile(path, mode, rights, share, flags, attributes, null, verifyAccess, core);
            }
            // Neither a directory nor a file exists at path.
            throw new FileNotFoundException();
        }
    }
}
