/*
 * Represents a folder that may be encrypted; whether it is encrypted depends on a header file
 * inside it, located through FilenameHelper.AddRenteviaHeaderFilename(FullPath). The main
 * constructor either creates a folder (plaintext, or encrypted with a header and an optionally
 * encoded name) or opens an existing one and loads its header. When the current user cannot unlock
 * that header, it tries the headers of child folders. Crypt rebuilds a folder as encrypted or
 * plaintext by recursing through SecItem.Get over its children. RenameOrMove moves the folder and
 * rewrites the header when its name changes. The methods share the base state _filename,
 * _fullPath, Header and the cached _encrypted flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rentevia.Core;
using Rentevia.Core.IO;
using Rentevia.Core.UserManagement.Domain;
using Rentevia.Encryption;
using Fenvivia.Common;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;

namespace Rentevia.Desktop.IO
{
    /// <summary>
    /// A directory variant of SecItem whose encryption metadata lives in a header file inside the
    /// folder instead of in the folder itself.
    /// </summary>
    public sealed class SecDirectory : SecItem
    {
        /// <summary>
        /// Convenience constructor that uses Normal attributes, treats the folder as not yet
        /// existing (dirExists false) and verifies access (verifyAccess true).
        /// </summary>
        public SecDirectory(string path, FileMode mode, FileSystemRights rights, FileShare shareMode,
            bool createEncrypted)
            : this(path, mode, rights, shareMode, FileAttributes.Normal, createEncrypted, false, true)
        {
        }

        /// <summary>
        /// Create and CreateNew build a new folder; every other mode opens an existing folder.
        /// dirExists lets a caller skip folder creation and only write the header, and verifyAccess
        /// controls whether the loaded header is tested against the current user.
        /// </summary>
        public SecDirectory(string path, FileMode mode, FileSystemRights rights, FileShare shareMode,
            FileAttributes attributes, bool createEncrypted, bool dirExists, bool verifyAccess)
            : base(path, mode)
        {
            if (Mode == FileMode.Create || Mode == FileMode.CreateNew)
            {
                if (createEncrypted)
                {
                    // This starts as the user setting, but the parent folder and then user
                    // policies can override it.
                    var createFilenameEncrypted = DefaultRenteviaSettings.Instance.UserSettings.FilenameEncryptionEnabled;

                    // The parent is opened with FileMode.Open, so it takes the open branch below:
                    // it reads the parent's header and tests access if the parent is encrypted.
                    using (var plainParent = new SecDirectory(Path.GetDirectoryName(path), FileMode.Open, FileSystemRights.ReadData,
                        FileShare.ReadWriteDelete, FileAttributes.Normal, createEncrypted, true, true))
                    {
                        if (plainParent.IsEncrypted)
                        {
                            // Inside an encrypted parent, the new folder follows the parent's
                            // filename encryption and derives its header from the parent header.
                            createFilenameEncrypted = plainParent.HasEncryptedFilename;
                            Header = EncryptionService.CreateHeader(UserManagementService.CurrentUser, plainParent.Header, true);
                        }
                        else
                        {
                            Header = EncryptionService.CreateHeader(UserManagementService.CurrentUser);
                        }
                    }

                    // Policies are applied after the parent and settings; Required is checked
                    // last, so if a user has both policies the name is encrypted.
                    if (UserManagementService.CurrentUser.HasPolicy(PolicyKey.FilenameEncryptionForbidden))
                    {
                        createFilenameEncrypted = false;
                    }

                    if (UserManagementService.CurrentUser.HasPolicy(PolicyKey.FilenameEncryptionRequired))
                    {
                        createFilenameEncrypted = true;
                    }

                    // An already encrypted name is not encoded twice; _fullPath is rebuilt so the
                    // path on disk uses the encoded name.
                    if (createFilenameEncrypted && !EncryptionService.IsEncryptedFilename(_filename))
                    {
                        _filename = EncryptionService.EncodeName(_filename, UserManagementService.CurrentUser, Header);
                        _fullPath = Path.Combine(DirPath, _filename);
                    }

                    // The header records whether the stored name is encrypted, together with the
                    // name as it will appear on disk.
                    Header.SetFilename(createFilenameEncrypted, Filename, null);

                    // With dirExists true the caller has already created the folder, so only the
                    // header file is written into it.
                    if (!dirExists)
                    {
                        Directory.Create(FullPath);
                        Directory.SetAttributes(FullPath, attributes);
                    }

                    FileStream stream = null;

                    try
                    {
                        // The header file is created inside the folder. It is sized to the header
                        // length before writing, so no leftover bytes follow the header.
                        stream = Open(TransformIoPath(), FileMode.Create, FileSystemRights.Read | FileSystemRights.Write | FileSystemRights.Synchronize);

                        stream.SetLength(Header.GetLength());
                        Header.Write(stream);

                        stream.Flush();
                        stream.Close();
                    }
                    catch (Exception)
                    {
                        // Cleanup deletes the folder only if this constructor created it; a folder
                        // that already existed keeps its contents and the exception is rethrown.
                        if (!dirExists)
                        {
                            if (stream != null && stream.CanRead) stream.Close();
                            Directory.Delete(FullPath, true, false);
                        }
                        throw;
                    }
                }
                else
                {
                    // A plaintext folder gets no header file, so IsEncrypted reports false for it.
                    Directory.Create(FullPath);
                    Directory.SetAttributes(FullPath, attributes);
                }
            }
            else
            {
                // Open path: sharing and rights are checked on the folder itself before any header
                // is read.
                if (!Directory.CanOpen(path, rights, shareMode))
                    throw new AccessDeniedException();

                // For a plaintext folder nothing else is loaded and Header is left unset by this
                // constructor.
                if (!IsEncrypted) return;
                // If accessing enc file with no access rights, but not requesting change of permissions
                // then don't check if we have access, so the enc file can be deleted regardless of permissions

                bool checkRights = ((int)rights & (int)FileSystemRights.ReadData) == (int)FileSystemRights.ReadData
                                || ((int)rights & (int)FileSystemRights.WriteData) == (int)FileSystemRights.WriteData;

                // Example: a request containing neither ReadData nor WriteData, such as Delete
                // alone, returns here without reading the header.
                if (!checkRights) return;

                // The header is parsed from the folder's header file, not from the folder entry.
                using (var headerStream = Open(TransformIoPath(), FileMode.Open, FileSystemRights.Read | FileSystemRights.Synchronize))
                {
                    Header = EncryptionService.GetHeader(TransformIoPath(), headerStream);
                }

                try
                {
                    // When verifyAccess is false, the header is loaded but the user's access to
                    // its key is not tested.
                    if (verifyAccess)
                        TestAccessAndUnlockFileKey();
                }
                catch (AccessDeniedException)
                {
                    // Fallback: each child folder's header is loaded into Header in turn, and the
                    // first one whose key the user can unlock is kept.
                    var keySearchSucceeded = false;

                    var childFolders = Directory.GetFileSystemEntryInfos(FullPath, false).Where(x => x.IsDirectory).ToList();

                    foreach (var childFolder in childFolders)
                    {
                        // Each child folder's name is logged before its header is tried.
                        Log.FileSystem.Verbose("Checking foldername " + childFolder.FileName);

                        var childHeaderPath = FilenameHelper.AddRenteviaHeaderFilename(childFolder.FullPath);

                        using (var childHeaderStream = Open(childHeaderPath, FileMode.Open, FileSystemRights.Read | FileSystemRights.Synchronize))
                        {
                            Header = EncryptionService.GetHeader(childHeaderPath, childHeaderStream);
                        }

                        try
                        {
                            // A failed test on one child is swallowed so the next child can be
                            // tried.
                            TestAccessAndUnlockFileKey();
                            keySearchSucceeded = true;
                            break;
                        }
                        catch (Exception)
                        {
                            // ignored
                        }
                    }

                    // If no child header could be unlocked, the original AccessDeniedException is
                    // rethrown.
                    if (!keySearchSucceeded) throw;
                }
            }
        }

        /// <summary>
        /// Path of this folder's header file, built from the current FullPath, so it follows
        /// renames.
        /// </summary>
        private string TransformIoPath()
        {
            var transformedPath = FilenameHelper.AddRenteviaHeaderFilename(FullPath);
            return transformedPath;
        }

        /// <summary>
        /// Opens a raw stream with write-through and read/write sharing; the caller must flush and
        /// close it.
        /// </summary>
        private FileStream Open(string path, FileMode fileMode, FileSystemRights fileSystemRights)
        {
            var stream = File.Open(path, fileMode, fileSystemRights, FileShare.ReadWrite, FileFlags.WriteThrough, FileAttributes.Normal);
            return stream;
        }

        /// <summary>
        /// Checks if the underlying folder is encrypted.
        /// </summary>
        public override bool IsEncrypted
        {
            get
            {
                // The disk is checked only when no value is cached; after that the stored value is
                // returned even if the header file is later added or removed.
                if (!_encrypted.HasValue)
                {
                    var fullPath = FilenameHelper.AddRenteviaHeaderFilename(FullPath);
                    _encrypted = File.Exists(fullPath);
                }

                return _encrypted.Value;
            }
        }

        public override string GetVirtualFilename()
        {
            // A plaintext folder shows its stored name unchanged.
            if (!IsEncrypted) return _filename;

            // The display name is computed once and cached in VirtualFilename.
            if (VirtualFilename == null)
            {
                VirtualFilename = _filename;

                //Decrypt filename, but don't fail if it is for some reason encrypted but can't be decrypted
                if (EncryptionService.IsEncryptedString(VirtualFilename))
                {
                    try
                    {
                        VirtualFilename = EncryptionService.DecodeName(VirtualFilename, UserManagementService.CurrentUser);
                    }
                    catch (Exception e)
                    {
                        // If decoding fails, the encoded name stays as the display name and only a
                        // warning is logged.
                        Log.FileSystem.Warn(e);
                    }
                }
            }

            return VirtualFilename;
        }

        /// <summary>
        /// Returns without change when the header reports that the new key holders need no update.
        /// </summary>
        public override void SetKeyHolders(List<IKeyHolder> keyHolders)
        {
            if (!Header.SetKeyHoldersRequired(keyHolders, UserManagementService.CurrentUser)) return;

            base.SetKeyHolders(keyHolders);

            //If active filename key changed, rename (encrypt new name)
            if (HasEncryptedFilename)
            {
                // An encrypted name depends on the filename key, so the folder is renamed when key
                // holders change.
                RenameAfterFilenameKeyHolderChange();
            }

            //always write it (not only if active filename key changed)
            var stream = Open(TransformIoPath(), FileMode.Open, FileSystemRights.Read | FileSystemRights.Write | FileSystemRights.Synchronize);
            // The header file is opened with FileMode.Open, so it must already exist in the
            // folder.
            Header.Write(stream);

            stream.Flush();
            stream.Close();
        }

        public override void SetAttributesAndFileTime(FileAttributes attributes, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime)
        {
            // Applies to the folder entry only, not to its header file.
            Directory.SetAttributesAndFileTime(FullPath, attributes, creationTime, lastAccessTime, lastWriteTime);
        }

        /// <summary>
        /// Changes directory to single encrypted/plaintext
        /// </summary>
        public override void Crypt(string newPath, bool forceEncrypt, bool forceDecrypt, bool delayDelete = false, bool recursive = true, SecFile newFile = null, IProgress<ByteProgress> progress = default(IProgress<ByteProgress>), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            try
            {
                // isEncrypted means the folder will become encrypted: it is currently plaintext
                // and either forceEncrypt is set or the target parent is encrypted without
                // forceDecrypt. Example: a plaintext folder moved into an encrypted parent with
                // both flags false gives isEncrypted true. wasEncrypted means an encrypted folder
                // is being forced to plaintext.
                var isEncrypted = !IsEncrypted && (forceEncrypt || (EncryptionService.IsEncryptedParent(newPath) && !forceDecrypt));
                var wasEncrypted = IsEncrypted && forceDecrypt;

                // The original timestamps and attributes are captured before children are written,
                // so they can be restored on the new folder.
                var fileInfo = File.GetFileSystemEntryInfo(FullPath);

                if (isEncrypted || wasEncrypted) //need a new file
                {
                    // The new folder is created encrypted only when isEncrypted is true, so the
                    // decrypt case produces a plaintext folder.
                    using (var newDir = new SecDirectory(newPath, FileMode.Create, FileSystemRights.ReadData, FileShare.ReadWriteDelete, FileAttributes.Normal, isEncrypted, false, true))
                    {
                        if (recursive)
                        {
                            var children = Directory.GetFileSystemEntryInfos(FullPath, false);
                            foreach (var child in children)
                            {
                                // The old header file is skipped because the new folder already
                                // has its own header, or needs none.
                                if (FilenameHelper.IsRenteviaHeaderFilename(child.FileName))
                                    continue;

                                try
                                {
                                    // Each child is converted into the new folder with the same
                                    // flags. The child decides whether its own conversion is
                                    // encryption or decryption.
                                    using (var item = SecItem.Get(child.FullPath, FileMode.Open, FileSystemRights.Read | FileSystemRights.Delete | FileSystemRights.Synchronize, FileShare.ReadWriteDelete, FileFlags.None, FileAttributes.Normal))
                                    {
                                        //The file encryption switches determine the nature of the operation
                                        item.Crypt(Path.Combine(newDir.FullPath, item.Filename), forceEncrypt, forceDecrypt, delayDelete, recursive, null, progress, cancellationToken);
                                    }
                                }
                                catch (UnauthorizedAccessException)
                                {
                                    //If we don't have enough access rights to open the file we can simply copy it
                                    File.Copy(child.FullPath, Path.Combine(newDir.FullPath, child.FileName), CopyOptions.None, true);
                                }
                            }

                            // Times are restored after the children are written, since adding
                            // entries changes the folder's timestamps.
                            newDir.SetAttributesAndFileTime(fileInfo.Attributes, fileInfo.Created, fileInfo.LastAccessed, fileInfo.LastModified);
                        }

                        // With delayDelete the source folder is left in place; RenameOrMove, for
                        // example, deletes it itself afterwards.
                        if (!delayDelete)
                        {
                            // Make sure no delayed deletion is blocking access
                            SecFileDelayedCloseHandler.Current.PerformClose(FullPath, FileSystemRights.Read | FileSystemRights.Synchronize, FileShare.None);
                            Directory.Delete(FullPath, true, false);
                        }

                        // From here on this instance refers to the new folder.
                        FullPath = newDir.FullPath;
                    }
                }
                else if (forceEncrypt || forceDecrypt)
                {
                    // Forced but no state change (for example forceEncrypt on an already encrypted
                    // folder): the folder is recreated as is, and this branch does not delete the
                    // source.
                    Directory.Create(newPath);

                    if (recursive)
                    {
                        var children = Directory.GetFileSystemEntryInfos(FullPath, false);
                        foreach (var child in children)
                        {
                            if (FilenameHelper.IsRenteviaHeaderFilename(child.FileName))
                            {
                                if (delayDelete)
                                {
                                    // The header file carries the folder's encryption across; it
                                    // is copied when the source must stay intact and moved
                                    // otherwise.
                                    File.Copy(child.FullPath, Path.Combine(newPath, child.FileName), CopyOptions.FailIfExists, false);
                                }
                                else
                                {
                                    File.Move(child.FullPath, Path.Combine(newPath, child.FileName), MoveFileOptions.CopyAllowed);
                                }
                            }
                            else
                            {
                                try
                                {
                                    using (var item = SecItem.Get(child.FullPath, FileMode.Open, FileSystemRights.Read | FileSystemRights.Delete | FileSystemRights.Synchronize, FileShare.ReadWriteDelete, FileFlags.None, FileAttributes.Normal))
                                    {
                                        item.Crypt(Path.Combine(newPath, item.Filename), forceEncrypt, forceDecrypt, delayDelete, recursive, null, progress, cancellationToken);
                                    }
                                }
                                catch (UnauthorizedAccessException)
                                {
                                    //If we don't have enough access rights to open the file we can simply copy it
                                    File.Copy(child.FullPath, Path.Combine(newPath, child.FileName), CopyOptions.None, true);
                                }
                            }
                        }

                        Directory.SetAttributesAndFileTime(newPath, fileInfo.Attributes, fileInfo.Created, fileInfo.LastAccessed, fileInfo.LastModified);
                    }

                    // If neither branch runs, FullPath stays unchanged and nothing is written.
                    FullPath = newPath;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public override void RenameOrMove(string newPath)
        {
            // Pending delayed closes on this folder are performed first so they don't block the
            // move.
            SecFileDelayedCloseHandler.Current.PerformClose(FullPath, FileSystemRights.Read | FileSystemRights.Synchronize, FileShare.None);

            // Only a plaintext folder moved to a different, encrypted parent is encrypted on the
            // way.
            if (!Path.GetDirectoryName(FullPath).Equals(Path.GetDirectoryName(newPath))
                && !IsEncrypted && EncryptionService.IsEncryptedParent(newPath))
            {
                //plaintext -> encrypted
                var oldPath = FullPath;
                // Crypt runs with delayDelete so the source survives until the new folder is
                // complete. FullPath then holds the possibly encoded name, which becomes newPath.
                Crypt(newPath, true, false, true);

                Directory.Delete(oldPath, true, false);
                newPath = FullPath;
            }
            else
            {
                // The target is cleared only when the paths differ ignoring case, so a case-only
                // rename does not delete the folder itself.
                if (!Extensions.CaseInsensitiveEquals(FullPath, newPath))
                {
                    //Remove target dir if neccessary
                    if (Directory.Exists(newPath))
                        Directory.Delete(newPath, true, false);
                    else if (File.Exists(newPath))
                        File.Delete(newPath, false);
                }

                //Moving or renaming
                if (Path.IsSameDrive(FullPath, newPath))
                {
                    //Fastest operation, needed in any case if we force overwriting destination
                    Directory.Move(FullPath, newPath);
                }
                else
                {
                    Directory.Move(FullPath, FullPath);
                    try
                    {
                        //Copy cross volume: Let it perform, the copy throws and deletes the target
                        Directory.Copy(FullPath, newPath);
                    }
                    catch (Exception)
                    {
                        // A partial copy at the destination is removed and the source is kept.
                        if (Directory.Exists(newPath)) Directory.Delete(newPath, true, false);
                        throw;
                    }

                    // The source is deleted only after the cross-volume copy succeeded.
                    Directory.Delete(FullPath, true, false);
                }
            }

            // The old name is captured so that, after the assignment below, a rename can be
            // detected.
            var oldFilename = _filename;
            FullPath = newPath;

            //If this has filename encryption: Please re-write the header with the new folder structure
            if (IsEncrypted && oldFilename != _filename)
            {
                try
                {
                    //Always set filename, otherwise it will not be rewritten if the user has filename encryption forbidden
                    Header.SetFilename(HasEncryptedFilename, _filename, null);

                    var stream = Open(TransformIoPath(), FileMode.Open, FileSystemRights.Read | FileSystemRights.Write | FileSystemRights.Synchronize);

                    Header.Write(stream);

                    stream.Flush();
                    stream.Close();
                }
                catch (Exception e)
                {
                    // The move has already happened, so a header update failure is logged rather
                    // than thrown.
                    Log.FileSystem.Warn("Folder moved on disk, but header encrypted name could not be updated");
                    Log.FileSystem.Warn(e);
                }
            }
        }

        /// <summary>
        /// Releases nothing; header streams are opened and closed inside the individual methods.
        /// </summary>
        public override void Dispose()
        {
        }
    }
}
